using UnityEngine;

/// <summary>
/// Shows the player's lines in the text above them.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public TextMesh textMesh;

    public void DisplayTextMesh(string text)
    {
        textMesh.text = text;
        textMesh.gameObject.SetActive(true);
    }
}
