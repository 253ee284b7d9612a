using System;
using UnityEngine;

/// <summary>
/// Holds the running game: the player, the camera, the level prefabs and the current level, and
/// the life and coin counts whose changes the HUD listens to.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public static Action lifeAction;
    public static Action coinAction;
    public Player player;
    public Transform mainCamera;
    public FollowCamera followCamera;
    public GameObject currentLevelObj;
    public GameObject[] levels;
    public int levelIndex;
    public Vector3 playerStartPos;
    int lifeNum;
    int coin;

    public int LifeNum
    {
        get { return lifeNum; }
        set
        {
            lifeNum = value;
            lifeAction?.Invoke();
        }
    }

    public int Coin
    {
        get { return coin; }
        set
        {
            // Coins got count towards the level-complete summary.
            if (value > coin)
            {
                RioGamePanel.getCoinNum += value - coin;
            }
            coin = value;
            coinAction?.Invoke();
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
