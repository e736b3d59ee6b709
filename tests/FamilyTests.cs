/*
 * Checks the three family members in Level1: who starts selected, how number keys and clicks
 * change the selection, running, sprinting, jumping, grounding through the feet, and ladder
 * climbing. Each test begins with a Level call, then plays more lines through Game.Line or Printed
 * and asserts on the members' components.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class FamilyTests
{
    static readonly string[] members = { "Father", "Mother", "Child" };

    /// <summary>
    /// One flag per member, in Father, Mother, Child order; only the selected member is expected
    /// true.
    /// </summary>
    static bool[] Activated() => members.Select(name => Get<PlayerController>(name).is_activated).ToArray();

    [Fact]
    public void FatherStartsSelectedTheMembersPassThroughEachOtherAndTheMusicLoops()
    {
        Level();
        Assert.Equal("Father", Control.selectedPlayer);
        Assert.Equal(new[] { true, false, false }, Activated());
        // GetIgnoreCollision checks both orders, so each unordered pair is tested once.
        foreach (var (a, b) in new[] { ("Father", "Mother"), ("Father", "Child"), ("Mother", "Child") })
            Assert.True(Physics2D.GetIgnoreCollision(Get<Collider2D>(a), Get<Collider2D>(b)));
        var music = Control.bgmsource;
        // "98" is a repeat count, not a key: after 98 empty frames menu1 still plays, and one more
        // frame switches to menu1_loop.
        Game.Line("98");
        Assert.Equal(("menu1", true), (music.clip.name, music.isPlaying));
        Game.Line("");
        Assert.Equal(("menu1_loop", true), (music.clip.name, music.isPlaying));
    }

    [Fact]
    public void NumberKeysAndClicksSelectAndTheCameraFollowsAtFathersOffset()
    {
        // "2" alone is the key 2 for one frame; the camera is expected 2 units left of Mother, the
        // offset it had from Father at the start.
        Level("2", "");
        Assert.Equal("Mother", Control.selectedPlayer);
        Assert.Equal(new[] { false, true, false }, Activated());
        Assert.Equal(X("Mother") - 2, X("Main Camera"), 3);
        Game.Line("click Child");
        Assert.Equal("Child", Control.selectedPlayer);
        Assert.Equal(new[] { false, false, true }, Activated());
    }

    [Fact]
    public void MovingRunsWithSoundIdlesAndMirrors()
    {
        // Father starts at x 2, so reaching 3 after ten frames of d is 0.1 a frame.
        Level("10 d");
        Assert.Equal(3, X("Father"), 3);
        Assert.Equal(("run", true), (Get<Animator>("Father").state, Get<AudioSource>("Father").isPlaying));
        Game.Line("");
        Assert.Equal(("idle", false), (Get<Animator>("Father").state, Get<AudioSource>("Father").isPlaying));
        Game.Line("a");
        Assert.Equal(-1, Object("Father").transform.localScale.x);
    }

    [Fact]
    public void AirHalvesTheStepAndOnlyMotherSprints()
    {
        // Airborne Father is expected to move 0.05 a frame, and shift does not speed him; Mother,
        // from x 1, gains 0.175 in one sprinting frame and 0.075 after a jump.
        Level("space", "d");
        Assert.Equal(2.05, X("Father"), 3);
        Assert.Equal("jump", Get<Animator>("Father").state);
        Game.Line("d shift");
        Assert.Equal(2.1, X("Father"), 3);
        Printed("2", "d shift");
        Assert.Equal(1.175, X("Mother"), 3);
        Assert.Equal("sprint", Get<Animator>("Mother").state);
        Printed("space", "d shift");
        Assert.Equal(1.25, X("Mother"), 3);
    }

    [Fact]
    public void JumpingWaitsForTheFeetToTouchGround()
    {
        Level("space");
        var father = Get<Rigidbody2D>("Father");
        Assert.Equal(7, father.velocity.y);
        // Zeroing the velocity shows whether the next space jumps again before the feet have
        // touched anything.
        father.velocity = new Vector2(0, 0);
        Game.Line("space");
        Assert.Equal(0, father.velocity.y);
        Printed("touch FatherFeet Ground", "d");
        Assert.Equal(2.1, X("Father"), 3);
        Game.Line("space");
        Assert.Equal(7, father.velocity.y);
        Level("2", "space");
        Assert.Equal(5, Get<Rigidbody2D>("Mother").velocity.y);
    }

    [Fact]
    public void FeetGroundOnWhatTheSelectedMemberMayStandOn()
    {
        Level("space", "touch FatherFeet Mother");
        Assert.True(Get<PlayerController>("Father").is_on_air);
        Printed("2", "space", "touch MotherFeet Child");
        Assert.True(Get<PlayerController>("Mother").is_on_air);
        Game.Line("touch MotherFeet Father");
        Assert.False(Get<PlayerController>("Mother").is_on_air);
        Printed("3", "space", "touch ChildFeet Mother");
        Assert.False(Get<PlayerController>("Child").is_on_air);
    }

    [Fact]
    public void LadderClimbsWithoutGravityUntilLeft()
    {
        Level("touch Father Ladder", "w");
        var father = Get<Rigidbody2D>("Father");
        Assert.Equal((0.2f, 0f), (father.position.y, father.gravityScale));
        Game.Line("s");
        Assert.Equal(0.1, father.position.y, 3);
        // leave ends the contact at that frame's physics step; gravity is checked again after one
        // more frame.
        Game.Line("leave Father Ladder");
        Game.Line("");
        Assert.Equal(1, father.gravityScale);
    }
}
