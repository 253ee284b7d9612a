/*
 * Gives a board one of three reactions to the player, chosen by boardType. On trigger contact,
 * 黄板断裂 reveals its pieces, flings the first two apart, destroys them after 5 s and removes the
 * board. 黄板掉落 stays kinematic until the player collides with it, then falls as a dynamic body.
 * 绿板向左施加速度 hands the player an outside velocity while they touch it and clears it when they leave.
 */
using UnityEngine;

public class RioBoard : MonoBehaviour
{
    public enum BoardType
    {
        黄板断裂,
        黄板掉落,
        绿板向左施加速度
    }

    public BoardType boardType;

    #region 黄板断裂
    public Rigidbody2D[] board1Targets;
    /// <summary>
    /// Applied to the first two pieces, mirrored in x: (3, 5) sends piece 0 at (-3, 5) and piece 1
    /// at (3, 5). board1Targets needs at least two entries.
    /// </summary>
    public Vector2 board1TargetSpeed;
    #endregion

    #region 黄板掉落
    Rigidbody2D rigid;
    #endregion

    #region 绿板向左施加速度
    Player player;
    public float greenXSpeed;
    #endregion

    /// <summary>
    /// Shared by the trigger and collision handlers; only 绿板向左施加速度 clears it again, on exit.
    /// </summary>
    bool isGet;

    public bool isGreen;
    Vector2 greenSpeed;

    private void Start()
    {
        switch (boardType)
        {
            case BoardType.黄板断裂:
                break;
            case BoardType.黄板掉落:
                rigid = GetComponent<Rigidbody2D>();
                rigid.bodyType = RigidbodyType2D.Kinematic;
                break;
            case BoardType.绿板向左施加速度:
                player = GameController.Instance.player;
                break;
            default:
                break;
        }
    }
    private void FixedUpdate()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !isGet)
        {
            // Set before the switch, so a trigger contact of any type also blocks the later
            // collision handling.
            isGet = true;
            switch (boardType)
            {
                case BoardType.黄板断裂:
                    for (int i = 0; i < board1Targets.Length; i++)
                    {
                        board1Targets[i].gameObject.SetActive(true);
                        Destroy(board1Targets[i].gameObject, 5);
                    }
                    board1Targets[0].velocity = new Vector2(-board1TargetSpeed.x, board1TargetSpeed.y);
                    board1Targets[1].velocity = board1TargetSpeed;
                    Destroy(gameObject);
                    break;
                case BoardType.黄板掉落:
                    break;
                case BoardType.绿板向左施加速度:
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
            isGet = true;
            switch (boardType)
            {
                case BoardType.黄板断裂:
                    break;
                case BoardType.黄板掉落:
                    GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                    break;
                case BoardType.绿板向左施加速度:
                    greenSpeed.x = greenXSpeed;
                    // The vertical speed is captured once at contact; outForceRigidSpeed is not
                    // refreshed while the player stays on the board.
                    greenSpeed.y = player.rigid.velocity.y;
                    player.isOutForce = true;
                    player.outForceRigidSpeed = greenSpeed;
                    break;
                default:
                    break;
            }
        }
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player")&& isGet)
        {
            switch (boardType)
            {
                case BoardType.黄板断裂:
                    break;
                case BoardType.黄板掉落:
                    break;
                case BoardType.绿板向左施加速度:
                    // Resetting isGet lets the next landing on the board apply the speed again.
                    isGet = false;
                    player.isOutForce = false;
                    break;
                default:
                    break;
            }
        }
    }
}
