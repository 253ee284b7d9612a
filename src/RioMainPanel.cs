using UnityEngine;

/// <summary>
/// The main menu panel.
/// </summary>
public class RioMainPanel : MonoBehaviour
{
    public void Display()
    {
        gameObject.SetActive(true);
    }
}
