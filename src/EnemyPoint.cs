using UnityEngine;

/// <summary>
/// Death flagpole: once started, moves by speed every physics step.
/// </summary>
public class EnemyPoint : MonoBehaviour
{
    public Vector3 speed;
    bool isMove;

    public void StartMove()
    {
        isMove = true;
    }

    private void FixedUpdate()
    {
        if (isMove)
        {
            transform.position = transform.position + speed * Time.fixedDeltaTime;
        }
    }
}
