using UnityEngine;

/// <summary>
/// Plays the game's sounds.
/// </summary>
public class RioAudioManager : MonoBehaviour
{
    public static RioAudioManager Instance;
    public AudioSource finishAudio;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayFinishAudio()
    {
        finishAudio.Play();
    }
}
