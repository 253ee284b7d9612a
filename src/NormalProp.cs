/*
 * Implements one-off props selected by propType. Trigger contact handles 花, which kills the player
 * and shows a line of text, P图标, which hides one list of objects and shows another, and the coin
 * that reveals starAs and lowers target. Collision contact handles that coin as well, plus 隐藏音乐砖块:
 * an invisible brick that appears when hit and launches the player upward for forceTime seconds in
 * FixedUpdate, after which a mask transition moves the player and camera to fixed coordinates.
 */
using UnityEngine;

public class NormalProp : MonoBehaviour
{
    public enum PropType
    {
        花,
        P图标,
        生成若干星星的不明金币,
        隐藏音乐砖块
    }
    public PropType propType;
    Collider2D collider2d;
    SpriteRenderer spriteRenderer;

    Player player;

    /// <summary>
    /// Set only by the 隐藏音乐砖块 collision; while it is true, FixedUpdate drives the launch.
    /// </summary>
    bool isForce;
    /// <summary>
    /// Counted down in fixed steps and never reset, so each brick launches the player once.
    /// </summary>
    float forceTime=0.7f;
    bool isGet;
    public Transform target;
    public GameObject[] starAs;
    public GameObject[] PHideTargets;
    public GameObject[] PActiveTargets;

    Vector2 forceSpeed;
    private void Awake()
    {

    }
    private void Start()
    {
        switch (propType)
        {
            case PropType.花:
                break;
            case PropType.P图标:
                break;
            case PropType.生成若干星星的不明金币:
                break;
            case PropType.隐藏音乐砖块:
                // Only this type caches components. The sprite is hidden but the collider stays
                // active, so the brick can still be hit.
                collider2d = GetComponent<Collider2D>();
                spriteRenderer = GetComponent<SpriteRenderer>();
                spriteRenderer.enabled = false;
                player = GameController.Instance.player;
                break;
            default:
                break;
        }
    }

    private void FixedUpdate()
    {
        if (isForce)
        {
            forceSpeed.x = player.xSpeed;
            forceSpeed.y = 20;
            // Keeps the player's own horizontal speed but forces the y velocity to 20 on every
            // step, overriding gravity; with a 0.02 s fixed step, 0.7 s is about 35 steps.
            player.rigid.velocity = forceSpeed;
            forceTime -= Time.fixedDeltaTime;
            if (forceTime <= 0f)
            {
                isForce = false;
                CatRioUIManager.Instance.DisplayMaskTOCallBack(null, () =>
                {
                    // Runs as the second callback of the mask transition: the player is reset at a
                    // fixed spot, the camera is placed above it, and FollowCamera is locked.
                    player.InitPlayer(new Vector3(-6.48f, 30.31f, player.transform.position.z));
                    GameController.Instance.mainCamera.position = new Vector3(0, 34.9f, -10);
                    FollowCamera.isLock = true;
                }, null);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Player") && !isGet)
        {
            switch (propType)
            {
                case PropType.花:
                    isGet = true;
                    GameController.Instance.player.PlayerDead();
                    GameController.Instance.player.playerMng.DisplayTextMesh("啊！好烫啊！");
                    Destroy(gameObject);
                    break;
                case PropType.P图标:
                    // P图标 never sets isGet; destroying the object is what stops further contacts.
                    for (int i = 0; i < PHideTargets.Length; i++)
                    {
                        PHideTargets[i].SetActive(false);
                    }
                    for (int i = 0; i < PActiveTargets.Length; i++)
                    {
                        PActiveTargets[i].SetActive(true);
                    }
                    Destroy(gameObject);
                    break;
                case PropType.生成若干星星的不明金币:
                    // Destroy takes effect at the end of the frame, so the rest of this case still
                    // runs.
                    Destroy(gameObject);
                    for (int i = 0; i < starAs.Length; i++)
                    {
                        starAs[i].SetActive(true);
                    }
                    target.position = target.position - Vector3.up * 2.96999f;
                    break;
                case PropType.隐藏音乐砖块:
                    break;
                default:
                    break;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !isGet)
        {
            // isGet is set for every type here, so a physical collision with a 花 or P图标 makes its
            // later trigger contact do nothing.
            isGet = true;
            switch (propType)
            {
                case PropType.花:
                    break;
                case PropType.P图标:
                    break;
                case PropType.生成若干星星的不明金币:
                    Destroy(gameObject);
                    for (int i = 0; i < starAs.Length; i++)
                    {
                        starAs[i].SetActive(true);
                    }
                    break;
                case PropType.隐藏音乐砖块:
                    spriteRenderer.enabled = true;
                    Debug.Log("碰撞前X轴速度：" + player.xSpeed);
                    player.ClosePhysicsButCollider();
                    isForce = true;
                    break;
                default:
                    break;
            }
        }
    }

}
