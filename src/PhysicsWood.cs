/*
 * Moves its rigidbody vertically at a constant speed on each fixed step using MovePosition, with
 * Awake fixing the sign of speed from direction. Once it passes targetPosY it is placed at y =
 * -targetPosY. With 上 and targetPosY 5, for example, it rises to 5, reappears at -5 and rises
 * again.
 */
using UnityEngine;

public class PhysicsWood : MonoBehaviour
{
    public enum Direction
    {
        上,
        下
    }
    private Rigidbody2D rigid;
    public Direction direction;
    public float targetPosY;
    public float speed;
    private void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
        if (direction == Direction.上)
        {
            speed = Mathf.Abs(speed);
        }
        else
        {
            speed = -Mathf.Abs(speed);
        }
    }
    private void FixedUpdate()
    {
        // This reads transform.position, so the bounds check below tests the position from the
        // previous physics step.
        rigid.MovePosition(transform.position + (Vector3.up * Time.fixedDeltaTime * speed));
        switch (direction)
        {
            case Direction.上:
                if (transform.position.y > targetPosY)
                {
                    rigid.MovePosition(new Vector3(transform.position.x, -targetPosY, transform.position.z));
                }
                break;
            case Direction.下:
                if (transform.position.y < targetPosY)
                {
                    rigid.MovePosition(new Vector3(transform.position.x, -targetPosY, transform.position.z));
                }
                break;
            default:
                break;
        }
    }
}
