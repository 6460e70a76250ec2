using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Starts the game as a user would, in a folder of its own for the settings file.</summary>
static class Play
{
    public static Game Menu(string folder = null) => new Game(folder ?? Directory.CreateTempSubdirectory().FullName);

    /// <summary>The Level, reached from the Menu's Play button, a little over a second in.</summary>
    public static Game Level()
    {
        var game = Menu();
        game.Run("click Play", "frames 70");
        return game;
    }

    public static PlayerMovement Player => PlayerMovement.instance;
    public static Vector2 Position => Player.transform.position;
    public static Vector2 Velocity => Player.rb.velocity;

    /// <summary>Runs frames until the condition holds, failing after max frames.</summary>
    public static void Until(this Game game, Func<bool> condition, int max = 600)
    {
        for (int i = 0; i < max && !condition(); i++) game.Run("frames 1");
        Assert.True(condition());
    }

    /// <summary>Prints of the scripts during the commands.</summary>
    public static string Log(this Game game, params string[] lines)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { game.Run(lines); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
