/*
 * Runs the in-game HUD. Awake finds child panels and texts by path and subscribes to
 * GameController's life and coin events. OnEnable resets the timer, refreshes both counters and
 * shows a banner, and Update sizes the progress slider from FollowCamera.sliderMapPercent. Button
 * handlers show the finish summary, continue to the next level, return to the main panel through a
 * mask transition, or pause by setting Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class RioGamePanel : MonoBehaviour
{
    public Text lifeTxt;
    public RectTransform finishPanel;
    public RectTransform playPanel;
    RectTransform pausePanel;
    RectTransform sliderRecttrans;
    Text finishTxt;
    Text coinTxt;
    public Text timerTxt;
    /// <summary>
    /// Static, so the totals survive this panel being disabled; FinishPanel shows them and then
    /// zeroes them.
    /// </summary>
    public static int usedLifeNum;
    public static int getCoinNum;
    float timer = 60;
    private void Awake()
    {
        // These child paths must exist under playPanel and finishPanel, otherwise Awake throws a
        // null reference.
        pausePanel = playPanel.Find("PausePanel").GetComponent<RectTransform>();
        sliderRecttrans = playPanel.Find("SliderImg").GetComponent<RectTransform>();
        finishTxt = finishPanel.Find("Panel/Txt").GetComponent<Text>();
        coinTxt=playPanel.Find("CoinTxt").GetComponent<Text>();
        // Subscribed in Awake rather than OnEnable, so the counters keep updating while the panel
        // is hidden.
        GameController.lifeAction += UpdateLife;
        GameController.coinAction += UpdateCoin;
    }
    private void OnEnable()
    {
        timer = 60;
        UpdateLife();
        UpdateCoin();
        RioAdsManager.Instance.ShowBanner();

    }
    private void Start()
    {
    }
    Vector2 sliderPos;

    private void Update()
    {
        sliderPos.y = sliderRecttrans.sizeDelta.y;
        // Width is 447 times the map progress and the height is kept; at 0.5 the bar is 223.5
        // wide.
        sliderPos.x = 447f * FollowCamera.sliderMapPercent;
        sliderRecttrans.sizeDelta = sliderPos;
    }

    public void InDisplay()
    {
        gameObject.SetActive(false);
    }
    public void DisplayButPlayPanel()
    {
        playPanel.gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
    public void Display()
    {
        playPanel.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }
    public void UpdateLife()
    {
        lifeTxt.text = GameController.Instance.LifeNum.ToString();
    }
    public void UpdateCoin()
    {
        // Skips the refresh when no GameController exists yet.
        if (GameController.Instance != null)
        {
            coinTxt.text = "<color=black>x</color> " + GameController.Instance.Coin.ToString();
        }
    }
    public void FinishPanel()
    {
        finishPanel.gameObject.SetActive(true);
        finishTxt.text = "<color=#F48C0F><size=55>恭喜过关</size></color>\n\n共消耗了 " + usedLifeNum.ToString() + "生命，\n\n共获得了 " + getCoinNum.ToString() + "金币。";
        // Zeroed right after display so the next level's summary starts from nothing.
        usedLifeNum = 0;
        getCoinNum = 0;
        RioAdsManager.Instance.ShowInsert();
        RioAdsManager.Instance.ActiveHuTui();
        RioAdsManager.Instance.EnableCommentPanel();
    }
    public void ContinueBtnClick()
    {
        RioAdsManager.Instance.CloseHuTui();
        finishPanel.gameObject.SetActive(false);
        CatRioUIManager.Instance.NextLevel();
        RioAdsManager.Event("continue", "", "");
    }

    public void ComeBackMainPanelClick()
    {
        RioAdsManager.Instance.CloseHuTui();
        finishPanel.gameObject.SetActive(false);
        // The first callback destroys the current level, if there is one. The second turns off the
        // follow camera, resets the camera to the origin, hides this panel and shows the main
        // panel. The third only logs.
        CatRioUIManager.Instance.DisplayMaskTOCallBack(() =>
        {
            if (GameController.Instance.currentLevelObj != null)
            {
                Destroy(GameController.Instance.currentLevelObj);
            }
        }, () =>
        {
            Debug.Log("方法2");
            GameController.Instance.followCamera.enabled = false;
            GameController.Instance.mainCamera.position = new Vector3(0, 0, -10);
            InDisplay();
            CatRioUIManager.Instance.rioMainPanel.Display();
        }, () =>
        {
            Debug.Log("方法3");
        });
        RioAdsManager.Event("return", "", "");
    }

    public void PauseBtnClick()
    {
        pausePanel.gameObject.SetActive(true);
        // Stops physics and scaled-time updates until one of the pause buttons sets it back to 1.
        Time.timeScale = 0;
        RioAdsManager.Event("pause", "", "");
    }

    public void PauseContinueBtnClick()
    {
        Time.timeScale = 1;
        pausePanel.gameObject.SetActive(false);
    }
    public void PauseHomeBtnClick()
    {
        // Time scale is restored first so the game is not left frozen after returning to the main
        // panel.
        Time.timeScale = 1;
        pausePanel.gameObject.SetActive(false);
        GameController.Instance.player.gameObject.SetActive(false);
        ComeBackMainPanelClick();
    }
}
