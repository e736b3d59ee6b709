/*
 * Plays short levels through Play's helpers and checks how obstacles react: the bear's motion and
 * triggers, a tile that drops after a member touches it, the bridge switch and the pushed box.
 * Each test restarts the game through Level, advances it with Game.Line and inspects objects by
 * name.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ObstacleTests
{
    [Fact]
    public void BearRunsJumpsStopsAndFalls()
    {
        Level("10");
        Assert.Equal(-10 + 11 * 0.09, X("Bear"), 3);
        Assert.Equal("bear", Get<Animator>("Bear").state);
        Game.Line("touch Bear BearJump");
        Assert.Equal(12, Get<Rigidbody2D>("Bear").velocity.y, 3);
        Game.Line("touch Bear BearStop");
        var x = X("Bear");
        Game.Line("10");
        Assert.Equal((x, -1f, false), (X("Bear"), Object("Bear").transform.localScale.x, Get<Animator>("Bear").enabled));
        Game.Line("put Bear 0 -9");
        Assert.Null(Object("Bear"));
    }

    [Fact]
    public void TileFallsTwoSecondsAfterAMemberTouchesIt()
    {
        Level();
        Assert.DoesNotContain("hah", Printed("touch Bear Tile", "100"));
        Assert.Contains("hah", Printed("touch Father Tile", "98"));
        Assert.NotNull(Object("Tile"));
        // This single extra line after the 98 is what removes the tile, so the test pins the exact
        // number of lines before it falls.
        Game.Line("");
        Assert.Null(Object("Tile"));
    }

    [Fact]
    public void ETurnsOnTheBridgesGravityOnlyNearTheSwitch()
    {
        Level("e");
        Assert.Equal(0, Get<Rigidbody2D>("Bridge").gravityScale);
        Game.Line("touch Father Switch");
        // The same key pressed at level start, before the switch was touched, left gravity at 0.
        Game.Line("e");
        Assert.Equal(1, Get<Rigidbody2D>("Bridge").gravityScale);
    }

    [Fact]
    public void BoxIsPushedByArrowKeysAndJumpsOnlyOnSpaceDown()
    {
        Level("d");
        var box = Get<Rigidbody>("Box");
        Assert.Equal(0.2, box.velocity.x, 3);
        Game.Line("2 a");
        Assert.Equal(-0.2, box.velocity.x, 3);
        Game.Line("3 space");
        Assert.Equal(2.2, box.velocity.y, 3);
    }
}
