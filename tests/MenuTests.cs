/*
 * Drives the menu scene with press, click, hover and leave commands. It checks the active panels,
 * the button highlight's alpha, quitting, and the load of the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void TitleScreenMenuSettingsHighlightAndQuit()
    {
        var game = Menu();
        game.Run("press Any");
        Assert.False(game.objects["TitleScreen"].activeSelf);
        Assert.True(game.objects["MainMenu"].activeSelf);
        game.Run("click Settings");
        Assert.True(game.objects["SettingsPanel"].activeSelf);
        game.Run("click Back", "hover Play");
        Assert.False(game.objects["SettingsPanel"].activeSelf);
        Assert.True(game.buttons["Play"].selectImage.color.a >= 1);
        game.Run("leave Play");
        Assert.Equal(0, game.buttons["Play"].selectImage.color.a);
        game.Run("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PlayLoadsTheLevelLoggingTheProgress()
    {
        var game = Menu();
        var log = game.Log("click Play", "frames 6").Split('\n').Select(l => l.Trim()).ToList();
        // The first five log lines are the load progress in percent. 33.333336 and 66.66667 are
        // the float renderings of one and two thirds of 100.
        Assert.Equal(new[] { "0", "0", "33.333336", "66.66667", "100" }, log.Take(5));
        Assert.Equal("Level", Engine.sceneName);
        Assert.Equal(game.objects["SpawnPoint"].transform.position.x, Position.x);
        Assert.True(Player.IsGrounded());
    }
}
