/*
 * Checks what each trap in the loaded level releases when the player enters it. It covers a
 * falling monster, woken walkers, a spawned enemy aimed at the player, sliding boards, a hidden
 * enemy, a cat trap that releases copies, and a death pole. Short waits after each touch let the
 * released objects start moving before their positions and velocities are checked.
 */
using UnityEngine;
using Xunit;

// EnemyTrigger's traps, each fired by the player entering it.
public class TrapTests : GameTest
{
    [Fact]
    public void MonsterFallsThenTheTrapIsGone()
    {
        Touch("MonsterTrap");
        Wait(0.5f);
        // Half a second in, the monster is halfway down from y 5. By 1.1 s it rests at y 0 and the
        // trap has been destroyed.
        At(3, 2.5f, Pos("Monster"));
        Wait(0.6f);
        At(3, 0, Pos("Monster"));
        Assert.Null(Find("MonsterTrap"));
    }

    [Fact]
    public void TurtleWalksOnceWoken()
    {
        EnemyB turtle = Get<EnemyB>("Turtle");
        Assert.False(turtle.enabled);
        Touch("TurtleTrap");
        Wait(0.1f);
        Assert.True(turtle.enabled);
        At(2, 0, turtle.rigid.velocity);
    }

    [Fact]
    public void DroppedEnemiesAreHeldUntilReleased()
    {
        EnemyA[] enemies = { Get<EnemyA>("DropEnemy1"), Get<EnemyA>("DropEnemy2") };
        Assert.All(enemies, enemy => Assert.False(enemy.enabled));
        Assert.All(enemies, enemy => Assert.Equal(RigidbodyType2D.Kinematic, enemy.rigid.bodyType));
        Touch("DropTrap");
        Wait(0.1f);
        // Both enemies stay disabled and kinematic until the trap fires, then turn dynamic and
        // walk right at 2.
        Assert.All(enemies, enemy => Assert.Equal(RigidbodyType2D.Dynamic, enemy.rigid.bodyType));
        Assert.All(enemies, enemy => At(2, 0, enemy.rigid.velocity));
    }

    [Theory]
    [InlineData(0, -2, 1)]
    [InlineData(20, 2, -1)]
    public void SpawnedEnemyHeadsForThePlayerInsideTheLevel(float playerX, float xSpeed, float enemyScaleX)
    {
        Move(playerX, 0);
        Touch("EnemyTrap");
        Wait(0.1f);
        EnemyA enemy = Get<EnemyA>("EnemyA(Clone)");
        At(15, 4, enemy.transform.position);
        Assert.Equal(xSpeed, enemy.XSpeed);
        At(xSpeed, 0, enemy.rigid.velocity);
        Assert.Equal(enemyScaleX, enemy.transform.localScale.x);
        Assert.Same(GameController.Instance.currentLevelObj.transform, enemy.transform.parent);
    }

    [Fact]
    public void YellowBoardsSlideOneAfterTheOther()
    {
        SpriteRenderer sprite = Get<SpriteRenderer>("Wood1");
        Assert.False(sprite.enabled);
        Touch("WoodTrap");
        Wait(0.5f);
        Assert.True(sprite.enabled);
        // Wood1 leads Wood2 by one unit. By 1.1 s Wood1 is destroyed while Wood2 is still sliding
        // left, and Wood2 is gone by 6.3 s.
        At(17, -2, Pos("Wood1"));
        At(16, -2, Pos("Wood2"));
        Wait(0.6f);
        Assert.Null(Find("Wood1"));
        Assert.InRange(Pos("Wood2").x, 10, 15.99f);
        Wait(5.2f);
        Assert.Null(Find("Wood2"));
    }

    [Fact]
    public void HiddenEnemyAppears()
    {
        Assert.False(Find("HiddenEnemy").activeSelf);
        Touch("HiddenTrap");
        Assert.True(Find("HiddenEnemy").activeSelf);
    }

    [Fact]
    public void CatTrapReleasesOneCopyAtATimeThenLatches()
    {
        GameObject cat = Find("Cat"), copy = Find("Cat(Clone)");
        Assert.False(cat.activeSelf || copy.activeSelf);
        Touch("CatTrap");
        Assert.True(cat.activeSelf);
        // A second touch while the cat is still present releases nothing.
        Touch("CatTrap");
        Assert.False(copy.activeSelf);
        // Destroying the shown cat lets the next touch release the copy.
        Object.Destroy(cat);
        Touch("CatTrap");
        Assert.True(copy.activeSelf);
        Object.Destroy(copy);
        // Console output is captured. After both cats are used, the two further touches together
        // print the limit message exactly once.
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Touch("CatTrap");
        Touch("CatTrap");
        Assert.Equal("触发次数已到" + System.Environment.NewLine, output.ToString());
    }

    [Fact]
    public void DeathPoleMovesOnceTriggered()
    {
        EnemyPoint pole = Get<EnemyPoint>("DeathPole");
        Assert.False(pole.enabled);
        Touch("PoleTrap");
        Wait(1);
        Assert.True(pole.enabled);
        // One second after the trigger, the pole has moved to x 21.
        At(21, 0, Pos("DeathPole"));
    }
}
