using UnityEngine;

/// <summary>
/// The player: its body, collider and renderer, whether it is controlled or pushed, and its death
/// and arrival at the finish.
/// </summary>
public class Player : MonoBehaviour
{
    public static bool isDead;
    public static bool isFinish;
    public Rigidbody2D rigid;
    public SpriteRenderer playerRenderer;
    public Collider2D playerCollider;
    public PlayerManager playerMng;
    public bool isControl = true;
    /// <summary>
    /// While set, FixedUpdate holds the velocity at outForceRigidSpeed (the green board's push).
    /// </summary>
    public bool isOutForce;
    public Vector2 outForceRigidSpeed;

    public float xSpeed => rigid.velocity.x;

    private void FixedUpdate()
    {
        if (isOutForce)
        {
            rigid.velocity = outForceRigidSpeed;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Finish") && !isFinish)
        {
            isFinish = true;
            CatRioUIManager.Instance.rioGamePanel.FinishPanel();
        }
    }

    public void DisplayRigidbody(RigidbodyType2D type)
    {
        rigid.bodyType = type;
    }

    public void DisplayCollider(bool isDisplay)
    {
        playerCollider.enabled = isDisplay;
    }

    public void ClosePhysicsButCollider()
    {
        DisplayRigidbody(RigidbodyType2D.Kinematic);
        DisplayCollider(true);
    }

    public void InitPlayer(Vector3 pos)
    {
        transform.position = pos;
        rigid.velocity = Vector2.zero;
        DisplayRigidbody(RigidbodyType2D.Dynamic);
        DisplayCollider(true);
        isDead = false;
        isFinish = false;
        isOutForce = false;
        isControl = true;
        gameObject.SetActive(true);
    }

    public void PlayerDead()
    {
        isDead = true;
        isControl = false;
        GameController.Instance.LifeNum--;
        RioGamePanel.usedLifeNum++;
    }
}
