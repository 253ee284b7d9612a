/*
 * Checks what each prop, board and moving board in the loaded level changes when touched. This
 * covers the player's death and lives, swapped or shown objects, launches and pushes, and boards
 * that fall, break or loop. Single-use props must be destroyed by their touch.
 */
using UnityEngine;
using Xunit;

// NormalProp's props, RioBoard's boards and PhysicsWood's moving boards.
public class PropTests : GameTest
{
    [Fact]
    public void FireFlowerKillsThePlayer()
    {
        Touch("Flower");
        Assert.True(Player.isDead);
        // The player starts with 3 lives, so one death leaves 2, shown on the HUD and counted in
        // usedLifeNum.
        Assert.Equal(2, GameController.Instance.LifeNum);
        Assert.Equal("2", Text("LifeTxt"));
        Assert.Equal(1, RioGamePanel.usedLifeNum);
        Assert.Equal("啊！好烫啊！", Get<TextMesh>("PlayerText").text);
        Assert.Null(Find("Flower"));
    }

    [Fact]
    public void PSwitchSwapsTheBricks()
    {
        Touch("PSwitch");
        Assert.False(Find("Brick1").activeSelf);
        Assert.True(Find("Brick2").activeSelf);
        Assert.Null(Find("PSwitch"));
    }

    [Fact]
    public void StarCoinLowersTheBlockOnlyAsATrigger()
    {
        Touch("StarCoin");
        Assert.True(Find("Star1").activeSelf && Find("Star2").activeSelf);
        Assert.False(Find("Star3").activeSelf);
        At(33, 2.03f, Pos("StarBlock"));
        Assert.Null(Find("StarCoin"));
        // The box shows Star3 but leaves StarBlock at y 2.03, so the block is lowered only once.
        Touch("StarBox");
        Assert.True(Find("Star3").activeSelf);
        At(33, 2.03f, Pos("StarBlock"));
        Assert.Null(Find("StarBox"));
    }

    [Fact]
    public void MusicBlockLaunchesThePlayerIntoTheSky()
    {
        SpriteRenderer sprite = Get<SpriteRenderer>("MusicBlock");
        Assert.False(sprite.enabled);
        Touch("MusicBlock");
        Assert.True(sprite.enabled);
        // The player is held kinematic during a 0.3 s delay and is then launched upward at 20.
        Assert.Equal(RigidbodyType2D.Kinematic, Player.rigid.bodyType);
        Wait(0.3f);
        At(0, 20, Player.rigid.velocity);
        Wait(1);
        At(-6.48f, 30.31f, Player.transform.position);
        Assert.Equal(RigidbodyType2D.Dynamic, Player.rigid.bodyType);
        // After the launch the camera is locked at y 34.9.
        At(0, 34.9f, Pos("Main Camera"));
        Assert.True(FollowCamera.isLock);
    }

    [Fact]
    public void MovingBoardsLoop()
    {
        Wait(1);
        At(41, -1, Pos("Lift"));
        At(43, 1, Pos("LiftDown"));
        Wait(2.5f);
        // By 3.5 s the two boards have swapped ends: Lift is low again and LiftDown is high.
        Assert.InRange(Pos("Lift").y, -3, -1.9f);
        Assert.InRange(Pos("LiftDown").y, 1.9f, 3);
    }

    [Fact]
    public void BreakingBoardSendsThePiecesOff()
    {
        Rigidbody2D piece1 = Get<Rigidbody2D>("Piece1"), piece2 = Get<Rigidbody2D>("Piece2");
        Touch("BreakBoard");
        Assert.True(piece1.gameObject.activeSelf && piece2.gameObject.activeSelf);
        At(-2, 3, piece1.velocity);
        At(2, 3, piece2.velocity);
        Assert.Null(Find("BreakBoard"));
        Wait(5.1f);
        // Unity's == reports destroyed objects as null, so both pieces are destroyed by 5.1 s.
        Assert.True(piece1 == null && piece2 == null);
    }

    [Fact]
    public void FallingBoardFallsWhenLandedOn()
    {
        Rigidbody2D board = Get<Rigidbody2D>("FallBoard");
        Assert.Equal(RigidbodyType2D.Kinematic, board.bodyType);
        Touch("FallBoard");
        Assert.Equal(RigidbodyType2D.Dynamic, board.bodyType);
    }

    [Fact]
    public void GreenBoardPushesAgainAfterThePlayerLeft()
    {
        Touch("GreenBoard");
        Assert.True(Player.isOutForce);
        Wait(0.1f);
        At(-3, 0, Player.rigid.velocity);
        // Leaving clears isOutForce, which lets the next touch push again.
        UnityHost.Leave(Player.gameObject, Find("GreenBoard"));
        Assert.False(Player.isOutForce);
        Touch("GreenBoard");
        Assert.True(Player.isOutForce);
    }
}
