/*
 * Drives one scripted level event per component, chosen by triggerType. Awake prepares the event
 * by hiding, disabling or freezing its targets, or by loading a prefab. The first Player contact
 * with this trigger then runs the matching action and sets isGet so it never repeats. Two of the
 * actions are DOTween moves, and 敌人 spawns a new enemy that faces the player. 触发敌方猫 is the only
 * type that can fire on several entries, revealing one object from a pool each time the previously
 * revealed one has been destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyTrigger : MonoBehaviour
{
    /// <summary>
    /// Each value picks both the setup in Init and the reaction in OnTriggerEnter2D; 无 and 机器人 only
    /// mark the trigger as used.
    /// </summary>
    public enum TriggerType
    {
        无,
        怪物掉落,
        机器人,
        乌龟,
        掉落敌人,
        敌人,
        黄色木板,
        触发敌人,
        触发敌方猫,
        触发死亡旗杆
    }
    public TriggerType triggerType;
    public Transform target;
    public Transform target2;//另一个黄色木板

    #region 触发敌方猫
    /// <summary>
    /// Size of the 触发敌方猫 pool, counting target itself as the first entry.
    /// </summary>
    public int triggerTimes;//异常：数组溢出，超过数组长度
    /// <summary>
    /// Index of the next pool entry to reveal, which is also how many entries have been revealed so
    /// far.
    /// </summary>
    private int currentTime;
    private GameObject[] targetCopys;
    #endregion

    /// <summary>
    /// Held disabled and kinematic from Init until the trigger releases them.
    /// </summary>
    public EnemyA[] downEnemyAs;

    public int num;
    /// <summary>
    /// Duration in seconds of the 怪物掉落 drop and of the first 黄色木板 slide.
    /// </summary>
    public float time;
    public float endPosY;
    public float endPosX;
    /// <summary>
    /// X destination of the second board; its slide always lasts 5 seconds rather than time.
    /// </summary>
    public float target2EndPosX;
    public float triggerPosX;

    private bool isGet;

    #region 敌人方法
    private GameObject enemyA;
    public Vector3 enemyAPos;
    #endregion
    
    #region 乌龟敌人
    EnemyB enemyB;
    #endregion

    private void Awake()
    {
        Init();
    }
    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// target must be assigned for 乌龟, 黄色木板, 触发敌人, 触发敌方猫 and 触发死亡旗杆, since each of them reads it
    /// here without a null check.
    /// </summary>
    private void Init()
    {
        switch (triggerType)
        {
            case TriggerType.怪物掉落:
                break;
            case TriggerType.机器人:
                break;
            case TriggerType.乌龟:
                enemyB = target.GetComponent<EnemyB>();
                enemyB.enabled = false;
                break;
            case TriggerType.掉落敌人:
                for (int i = 0; i < downEnemyAs.Length; i++)
                {
                    downEnemyAs[i].enabled = false;
                    // Kinematic bodies ignore gravity, so these enemies hang in place until they
                    // are switched to Dynamic on entry.
                    downEnemyAs[i].rigid.bodyType = RigidbodyType2D.Kinematic;
                }
                break;
            case TriggerType.敌人:
                enemyA = Resources.Load<GameObject>("Enemys/EnemyA");
                break;
            case TriggerType.黄色木板:
                target.GetComponent<SpriteRenderer>().enabled = false;
                break;
            case TriggerType.触发敌人:
                target.gameObject.SetActive(false);
                break;
            case TriggerType.触发敌方猫:
                target.gameObject.SetActive(false);
                // Example with triggerTimes 3: the array becomes target, clone, clone, all
                // inactive, and currentTime starts at 0.
                targetCopys = new GameObject[triggerTimes];
                for (int i = 0; i < targetCopys.Length; i++)
                {
                    if (i == 0)
                    {
                        targetCopys[i] = target.gameObject;
                    }
                    else
                    {
                        targetCopys[i] = Instantiate(target.gameObject);
                        targetCopys[i].transform.position = target.position;
                        // Clones are parented to this trigger, so destroying the trigger also
                        // destroys any clones that have not been revealed.
                        targetCopys[i].transform.SetParent(transform);
                    }
                    targetCopys[i].SetActive(false);
                }
                currentTime = 0;
                break;
            case TriggerType.触发死亡旗杆:
                target.GetComponent<EnemyPoint>().enabled = false;
                break;
            default:
                break;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !isGet)
        {
            switch (triggerType)
            {
                case TriggerType.无:
                    isGet = true;
                    break;
                case TriggerType.怪物掉落:
                    isGet = true;
                    MonsterDown();
                    break;
                case TriggerType.机器人:
                    isGet = true;
                    break;
                case TriggerType.乌龟:
                    isGet = true;
                    enemyB.enabled = true;
                    break;
                case TriggerType.掉落敌人:
                    isGet = true;
                    for (int i = 0; i < downEnemyAs.Length; i++)
                    {
                        downEnemyAs[i].enabled = true;
                        downEnemyAs[i].rigid.bodyType = RigidbodyType2D.Dynamic;
                    }
                    break;
                case TriggerType.敌人:
                    isGet = true;
                    TriggerEnemy();
                    break;
                case TriggerType.黄色木板:
                    isGet = true;
                    YellowWood();
                    break;
                case TriggerType.触发敌人:
                    isGet = true;
                    target.gameObject.SetActive(true);
                    break;
                case TriggerType.触发敌方猫:

                    // The first entry reveals entry 0. Later entries reveal the next one only
                    // after the previous one has been destroyed, since Unity's == null is true for
                    // destroyed objects; otherwise they do nothing. With 3 entries: reveal 0, then
                    // 1 and 2 as each predecessor dies, and only the entry after the third reveal
                    // sets isGet.
                    if (currentTime == 0)
                    {
                        targetCopys[currentTime].SetActive(true);
                        currentTime++;
                    }
                    else if (currentTime < targetCopys.Length && targetCopys[currentTime - 1] == null)
                    {
                        targetCopys[currentTime].SetActive(true);
                        currentTime++;
                    }
                    else if (currentTime >= targetCopys.Length)
                    {
                        isGet = true;
                        Debug.Log("触发次数已到");
                    }
                    break;
                case TriggerType.触发死亡旗杆:
                    isGet = true;
                    // EnemyPoint was disabled in Init, so it is re-enabled before StartMove is
                    // called.
                    EnemyPoint enemyPoint = target.GetComponent<EnemyPoint>();
                    enemyPoint.enabled = true;
                    enemyPoint.StartMove();
                    break;
                default:
                    break;
            }
        }
    }

    private void MonsterDown()
    {
        // Slides target linearly to endPosY over time seconds, then destroys this trigger rather
        // than the target.
        target.DOMoveY(endPosY, time).SetEase(Ease.Linear).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }

    private void YellowWood()
    {
        target.gameObject.SetActive(true);
        target.GetComponent<SpriteRenderer>().enabled = true;
        target.DOMoveX(endPosX, time).SetEase(Ease.Linear).OnComplete(() =>
        {
            // The first board is destroyed before the second one starts moving, so the two slides
            // run one after the other; target2 is optional.
            Destroy(target.gameObject);
            if (target2 != null)
            {
                target2.DOMoveX(target2EndPosX, 5).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Destroy(target2.gameObject);
                });
            }
        });
    }

    //触发敌人方法
    private void TriggerEnemy()
    {
        Debug.Log("+++++");
        //触发掉落下来的敌人
        GameObject enemyobj = Instantiate(enemyA, enemyAPos, Quaternion.identity);
        EnemyA enemy = enemyobj.GetComponent<EnemyA>();
        // Points the new enemy toward the player. If it spawns at x 5 with the player at x 2,
        // XSpeed becomes -|XSpeed| and it walks left; otherwise XSpeed is made positive and the
        // sprite is mirrored by negating its x scale.
        if (enemy.transform.position.x > GameController.Instance.player.transform.position.x)
        {
            enemy.XSpeed = Mathf.Abs(enemy.XSpeed) * -1;
        }
        else
        {
            enemy.XSpeed = Mathf.Abs(enemy.XSpeed);
            // The two-argument Vector3 constructor sets the z scale to 0.
            enemy.transform.localScale = new Vector3(-enemy.transform.localScale.x, enemy.transform.localScale.y);
        }
        // Because it is parented to the current level object, the enemy is removed when that level
        // object is destroyed.
        enemy.transform.SetParent(GameController.Instance.currentLevelObj.transform);
    }
}
