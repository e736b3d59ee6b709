/*
 * Checks Level1's pause menu, restart and quit, death by obstacle, fall or bear with its delayed
 * reload and life count, and winning with all three at the exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void EscapePausesEverythingUntilContinue()
    {
        Level("escape", "");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Object("PauseMenu").activeSelf);
        var music = Control.bgmsource;
        // timeScale 0 skips the physics step and the clock in Engine.Frame, so 200 frames of d
        // leave Father at x 2.
        Game.Line("200 d");
        Game.Line("escape");
        Assert.Equal((2f, "menu1", 0f), (X("Father"), music.clip.name, Time.timeScale));
        Game.Line("click Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Object("PauseMenu").activeSelf);
    }

    [Fact]
    public void RestartLoadsTheLevelAnewAndQuitEnds()
    {
        Level("10 d", "escape", "", "click Restart");
        Assert.Equal(2, X("Father"));
        Level("escape", "");
        Assert.False(Game.Line("click Quit"));
    }

    [Fact]
    public void ObstacleOrFallKillsAndReloadsAfterTheFailAnimationUntilGameOver()
    {
        // life is static and outlives reloads; starting at 2, one death leaves 1 and the second
        // ends in Game Over.
        GameController.life = 2;
        Level("touch Father Spikes");
        var control = Control;
        Assert.Equal(("none", 1, "levelfail"), (control.selectedPlayer, GameController.life, Get<Animator>("LevelFail").state));
        Game.Line("put Father 5 0");
        Assert.Equal(0, X("Main Camera"));
        // The reload waits for the fail animation: after 57 more frames the same controller is
        // still there.
        Game.Line("57");
        Assert.Same(control, Control);
        Game.Line("");
        Assert.Equal(1, GameController.life);
        Game.Line("put Child 0 -9");
        Assert.Equal("none", Control.selectedPlayer);
        Assert.Contains("Game Over", Printed("61", ""));
    }

    [Fact]
    public void ABearFarAheadKillsAndIsFollowedUntilTheReload()
    {
        Level("put Bear 5 0", "touch Bear BearJump");
        var control = Control;
        Assert.Equal("none", control.selectedPlayer);
        Game.Line("");
        Assert.Equal(X("Bear") - 2, X("Main Camera"), 3);
        Game.Line("247");
        Assert.Same(control, Control);
        Game.Line("");
        Assert.NotSame(control, Control);
    }

    [Fact]
    public void AllThreeAtTheExitWinAndAskForTheNextScene()
    {
        Level("touch Father Gamewon", "2", "touch Mother Gamewon", "3");
        Assert.Equal((true, true, false), (Control.fatherReached, Control.motherReached, Control.childReached));
        Assert.Contains("gamewon", Printed("touch Child Gamewon"));
        Assert.Equal("levelpass", Get<Animator>("LevelPass").state);
        // After 49 frames no load has been asked for; on the next, the build list holds only
        // indexes 0 and 1, so index 2 is rejected and Level1 stays active.
        Assert.DoesNotContain("build index 2", Printed("49"));
        Assert.Contains("Scene with build index 2 couldn't be loaded", Printed(""));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }
}
