/*
 * Drives the Menu scene's buttons through click lines and checks which objects are shown, that
 * Start loads build index 1, and that Quit ends play.
 */
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Active flags in the order the assertions list them: the three buttons, then the panel and
    /// Back.
    /// </summary>
    static bool[] Shown() => new[] { "Start", "Quit", "Help", "HelpPanel", "Back" }.Select(name => Object(name).activeSelf).ToArray();

    [Fact]
    public void HelpSwapsTheButtonsForThePanelAndBackSwapsThemBack()
    {
        Menu("click Help");
        Assert.Equal(new[] { false, false, false, true, true }, Shown());
        Game.Line("click Back");
        Assert.Equal(new[] { true, true, true, false, false }, Shown());
    }

    [Fact]
    public void StartLoadsTheNextSceneByBuildIndex()
    {
        Menu("click Start");
        Assert.Equal(("Level1", 1), (SceneManager.GetActiveScene().name, SceneManager.GetActiveScene().buildIndex));
        Assert.NotNull(Object("Father"));
    }

    [Fact]
    public void QuitEndsTheExample()
    {
        Menu();
        Assert.False(Game.Line("click Quit"));
    }
}
