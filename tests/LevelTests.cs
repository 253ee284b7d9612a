/*
 * Checks the level flow by driving the player to the flagpole and castle and by pressing the HUD
 * buttons. It covers the slide down the pole, the finish tallies, going on to the next level or
 * back to the main panel, pausing, and the life, coin and map displays. TakeThePole and Finish
 * build the finish state that several tests start from. The waits let timed movement play out
 * before positions are checked.
 */
using UnityEngine;
using Xunit;

// The finish flagpole, the level flow and the HUD.
public class LevelTests : GameTest
{
    static void TakeThePole()
    {
        Move(59, 2);
        Touch("FinishPole");
    }

    static void Finish()
    {
        // Touching the pole starts a 1.2 s slide, so the 2.2 s wait ends during the walk off
        // before the castle is touched.
        TakeThePole();
        Wait(2.2f);
        Touch("Castle");
    }

    static void AtMainPanel()
    {
        // Returning to the main panel must destroy the instantiated level clone.
        Assert.Null(Find("Level1(Clone)"));
        Assert.False(Find("GamePanel").activeSelf);
        Assert.True(Find("MainPanel").activeSelf);
    }

    [Fact]
    public void FlagpoleSlidesThePlayerDownThenWalksThemOff()
    {
        TakeThePole();
        // Touching the pole shifts the player from x 59 to 59.4, onto the pole.
        At(59.4f, 2, Player.transform.position);
        Assert.Equal(RigidbodyType2D.Static, Player.rigid.bodyType);
        Assert.False(Player.isControl);
        Assert.True(Get<Collider2D>("PoleBase").isTrigger);
        Assert.True(Get<Collider2D>("Castle").enabled);
        Assert.True(Get<AudioSource>("Audio").isPlaying);
        Wait(1.2f);
        At(59.4f, -3.6f, Player.transform.position);
        Assert.Equal(RigidbodyType2D.Dynamic, Player.rigid.bodyType);
        Wait(1);
        // Once the slide ends, the player walks right at 3 units a second.
        At(3, 0, Player.rigid.velocity);
    }

    [Fact]
    public void DyingOnThePoleStopsTheSlideAndTheWalk()
    {
        TakeThePole();
        Wait(0.5f);
        Touch("Flower");
        Wait(2);
        // Death leaves the body static with zero velocity, so neither the rest of the slide nor
        // the walk resumes.
        Assert.Equal(RigidbodyType2D.Static, Player.rigid.bodyType);
        At(0, 0, Player.rigid.velocity);
    }

    [Fact]
    public void CastleShowsTheTalliesThenClearsThem()
    {
        // Touching the castle before the pole must not finish the level.
        Touch("Castle");
        Assert.False(Player.isFinish);
        Touch("Flower");
        GameController.Instance.Coin += 2;
        Finish();
        Assert.True(Player.isFinish);
        Assert.True(Find("FinishPanel").activeSelf);
        // The finish text reports the one death and two coins. The counters are then zeroed so the
        // next level's tally starts fresh.
        Assert.Contains("共消耗了 1生命，\n\n共获得了 2金币。", Text("Txt"));
        Assert.Equal(0, RioGamePanel.usedLifeNum + RioGamePanel.getCoinNum);
    }

    [Fact]
    public void ContinueLoadsTheNextLevelAndWrapsAfterTheLast()
    {
        Finish();
        Panel.ContinueBtnClick();
        Wait(0.6f);
        Assert.False(Find("FinishPanel").activeSelf);
        Assert.Null(Find("Level1(Clone)"));
        Assert.Same(Find("Level2(Clone)"), GameController.Instance.currentLevelObj);
        At(0, 0, Player.transform.position);
        Assert.False(Player.isFinish);
        // levelIndex counts from zero, so the second level is 1. Continuing past it wraps back to
        // Level1.
        Assert.Equal(1, GameController.Instance.levelIndex);
        Panel.ContinueBtnClick();
        Wait(0.6f);
        Assert.Null(Find("Level2(Clone)"));
        Assert.Same(Find("Level1(Clone)"), GameController.Instance.currentLevelObj);
    }

    [Fact]
    public void BackToTheMainPanelBehindTheMask()
    {
        Finish();
        Panel.ComeBackMainPanelClick();
        Wait(0.6f);
        AtMainPanel();
        // The camera returns to the origin at z -10 with following switched off.
        Assert.Equal(new Vector3(0, 0, -10), Pos("Main Camera"));
        Assert.False(Get<FollowCamera>("Main Camera").enabled);
        Assert.True(Find("Mask").activeSelf);
        // The mask stays up for another 0.5 s after the 0.6 s transition.
        Wait(0.5f);
        Assert.False(Find("Mask").activeSelf);
    }

    [Fact]
    public void HudShowsLivesAndCoins()
    {
        Assert.Equal("3", Text("LifeTxt"));
        Assert.Equal("<color=black>x</color> 0", Text("CoinTxt"));
        GameController.Instance.Coin = 5;
        Assert.Equal("<color=black>x</color> 5", Text("CoinTxt"));
    }

    [Fact]
    public void MapProgressFollowsThePlayer()
    {
        Move(33, 0);
        Wait(0.1f);
        // With the player at x 33, the progress bar is 223.5 wide and the camera has caught up to
        // the same x.
        At(223.5f, 20, ((RectTransform)Find("SliderImg").transform).sizeDelta);
        At(33, 0, Pos("Main Camera"));
    }

    [Fact]
    public void PauseHaltsPhysicsAndTweensUntilResumed()
    {
        // Firing the trap first means the monster is mid-fall when pause is pressed. It must then
        // stay at its start height of y 5.
        Touch("MonsterTrap");
        Panel.PauseBtnClick();
        Assert.True(Find("PausePanel").activeSelf);
        Wait(1);
        // While paused, the lift stays at y -3. One unpaused second later it is at -1.
        At(41, -3, Pos("Lift"));
        At(3, 5, Pos("Monster"));
        Panel.PauseContinueBtnClick();
        Assert.False(Find("PausePanel").activeSelf);
        Wait(1);
        At(41, -1, Pos("Lift"));
    }

    [Fact]
    public void HomeFromPause()
    {
        Panel.PauseBtnClick();
        Panel.PauseHomeBtnClick();
        Assert.False(Find("PausePanel").activeSelf);
        Assert.False(Player.gameObject.activeSelf);
        Wait(0.6f);
        AtMainPanel();
    }

    [Fact]
    public void HudShownAndHidden()
    {
        Panel.InDisplay();
        Assert.False(Panel.gameObject.activeSelf);
        // The life text is blanked so that the check below proves Display rewrites it.
        Get<UnityEngine.UI.Text>("LifeTxt").text = "";
        Panel.Display();
        Assert.True(Panel.gameObject.activeSelf && Panel.playPanel.gameObject.activeSelf);
        Assert.Equal("3", Text("LifeTxt"));
        Panel.DisplayButPlayPanel();
        Assert.False(Panel.playPanel.gameObject.activeSelf);
    }
}
