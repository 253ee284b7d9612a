/*
 * Gives each test a fresh game. xUnit runs the constructor before each test: it clears the host,
 * resets the static flags, counters and event delegates that would otherwise carry over from the
 * previous test, and then loads the scene. The helpers find objects by name and drive the player
 * through the host.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene afresh for each test, the static fields back to a new run's values.
public abstract class GameTest
{
    protected GameTest()
    {
        UnityHost.Clear();
        Player.isDead = Player.isFinish = FollowCamera.isLock = false;
        FollowCamera.sliderMapPercent = RioGamePanel.usedLifeNum = RioGamePanel.getCoinNum = 0;
        // Clearing the static delegates drops handlers subscribed during an earlier test.
        GameController.lifeAction = GameController.coinAction = null;
        Scene.Load();
    }

    protected static Player Player => GameController.Instance.player;
    protected static RioGamePanel Panel => CatRioUIManager.Instance.rioGamePanel;
    protected static GameObject Find(string name) => UnityHost.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static Vector3 Pos(string name) => Find(name).transform.position;
    protected static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    protected static void Touch(string name) => UnityHost.Touch(Player.gameObject, Find(name));
    protected static void Wait(float seconds) => UnityHost.Run(seconds);
    protected static void Move(float x, float y) => Player.transform.position = new Vector3(x, y);

    protected static void At(float x, float y, Vector2 actual)
    {
        // The precision is two decimal places, so 59.4 matches 59.396 but not 59.39.
        Assert.Equal(x, actual.x, 2);
        Assert.Equal(y, actual.y, 2);
    }
}
