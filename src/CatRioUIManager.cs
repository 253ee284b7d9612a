using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Owns the panels and the screen mask, and runs the masked change to the next level.
/// </summary>
public class CatRioUIManager : MonoBehaviour
{
    public static CatRioUIManager Instance;
    public RioMainPanel rioMainPanel;
    public RioGamePanel rioGamePanel;
    public GameObject mask;
    public float maskTime;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the mask and calls first at once, second after maskTime while the screen is covered,
    /// then hides the mask and calls third after another maskTime. A null action is skipped.
    /// </summary>
    public void DisplayMaskTOCallBack(Action first, Action second, Action third)
    {
        mask.SetActive(true);
        first?.Invoke();
        DOTween.Sequence().AppendInterval(maskTime).OnComplete(() =>
        {
            second?.Invoke();
            DOTween.Sequence().AppendInterval(maskTime).OnComplete(() =>
            {
                mask.SetActive(false);
                third?.Invoke();
            });
        });
    }

    public void NextLevel()
    {
        GameController game = GameController.Instance;
        DisplayMaskTOCallBack(() =>
        {
            Destroy(game.currentLevelObj);
        }, () =>
        {
            // After the last level the first comes again.
            game.levelIndex = (game.levelIndex + 1) % game.levels.Length;
            game.currentLevelObj = Instantiate(game.levels[game.levelIndex]);
            game.player.InitPlayer(game.playerStartPos);
            game.mainCamera.position = new Vector3(0, 0, -10);
            game.followCamera.enabled = true;
            FollowCamera.isLock = false;
            rioGamePanel.Display();
        }, null);
    }
}
