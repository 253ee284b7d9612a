/*
 * Plays the end-of-level sequence on the player's first collision with this object. It turns the
 * listed colliders into triggers, enables finishCollider, stops the player, takes away control and
 * makes the body Static. A DOTween sequence then snaps the player beside this object, drops it to
 * y -3.6, restores a dynamic body, waits, and finally sets isMove. From then on FixedUpdate pushes
 * the player sideways at speedX until the player dies or finishes.
 */
using DG.Tweening;
using UnityEngine;

public class FinishPoint : MonoBehaviour
{
    public float speedY;
    public float speedX;
    public Collider2D[] colliders;
    public Collider2D finishCollider;
    bool isGet;
    bool isMove;
    private Player player;
    private void Awake()
    {
    }
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        if (!Player.isDead && !Player.isFinish)
        {
            if (isMove && player != null)
            {
                Debug.Log("移动");
                // Only x is overridden, so gravity still acts on y.
                player.rigid.velocity = new Vector2(speedX, player.rigid.velocity.y);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !isGet)
        {
            isGet = true;
            player = GameController.Instance.player;
            for (int i = 0; i < colliders.Length; i++)
            {
                colliders[i].isTrigger = true;

            }
            finishCollider.enabled = true;
            player.rigid.velocity = Vector2.zero;
            player.playerRenderer.flipX = false;
            GameController.Instance.player.isControl = false;
            player.DisplayRigidbody(RigidbodyType2D.Static);
            FinishAnim(player.transform);
        }
    }

    private void FinishAnim(Transform player)
    {
        RioAudioManager.Instance.PlayFinishAudio();
        player.position = new Vector3(transform.position.x - 0.6f, player.position.y, player.position.z);
        float targetY = player.position.y - -3.6f;
        // Fall time is the height above -3.6 divided by speedY, clamped to 0..1.4, and the wait
        // fills the rest of 1.9 s. For example, from y 0 with speedY 6 the player falls for 0.6 s
        // and then waits 1.3 s.
        float time = targetY / speedY;
        time = Mathf.Clamp(time, 0, 1.4f);
        float finishTime = 1.9f - time;
        Sequence seq = DOTween.Sequence();
        //突然死亡
        seq.OnUpdate(() =>
        {
            // Killing the sequence skips its completion callbacks, so isMove is never set for a
            // dead player.
            if (Player.isDead)
            {
                seq.Kill();
            }
        });
        seq.Append(player.DOMoveY(-3.6f, time).OnComplete(() =>
        {
            Debug.Log("落到地面，时间:" + time + "碰撞器状态：" + colliders[0].isTrigger);
            this.player.DisplayCollider(true);
            this.player.DisplayRigidbody(RigidbodyType2D.Dynamic);
        }));
        seq.AppendInterval(finishTime);
        seq.OnComplete(() =>
        {
            isMove = true;
            Debug.Log("开始移动 " + time + "花费时间 " + finishTime + "状态：" + isMove + "是否完成：" + Player.isFinish + "是否死亡：" + Player.isDead);
        });
    }
}
