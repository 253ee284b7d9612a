using UnityEngine;

/// <summary>
/// On the main camera: follows the player's x unless locked, and tracks how far along the map the
/// player is for the HUD's progress bar.
/// </summary>
public class FollowCamera : MonoBehaviour
{
    public static bool isLock;
    public static float sliderMapPercent;
    public float mapStartX;
    public float mapEndX;

    private void LateUpdate()
    {
        Vector3 playerPos = GameController.Instance.player.transform.position;
        if (!isLock)
        {
            transform.position = new Vector3(playerPos.x, transform.position.y, transform.position.z);
        }
        sliderMapPercent = Mathf.Clamp((playerPos.x - mapStartX) / (mapEndX - mapStartX), 0, 1);
    }
}
