using UnityEngine;

/// <summary>
/// Walking enemy: keeps its horizontal speed at XSpeed and leaves the vertical speed alone.
/// </summary>
public class EnemyA : MonoBehaviour
{
    public Rigidbody2D rigid;
    public float XSpeed;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        rigid.velocity = new Vector2(XSpeed, rigid.velocity.y);
    }
}
