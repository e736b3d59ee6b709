using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays input lines through the example, as a player types them.</summary>
static class Play
{
    public static void Menu(params string[] lines)
    {
        Game.Start();
        Printed(lines);
    }

    /// <summary>Starts Level1 from the menu, lets its Starts run, then plays the lines.</summary>
    public static void Level(params string[] lines) => Menu(new[] { "click Start", "" }.Concat(lines).ToArray());

    /// <summary>The object of that name, active or not.</summary>
    public static GameObject Object(string name) => Engine.objects.Find(o => o.name == name);

    public static T Get<T>(string name) where T : Component => Object(name).GetComponent<T>();

    public static GameController Control => Get<GameController>("GameController");

    public static float X(string name) => Object(name).transform.position.x;

    /// <summary>Plays the lines; what they print, besides the state.</summary>
    public static string Printed(params string[] lines)
    {
        var printed = new StringWriter();
        Console.SetOut(printed);
        foreach (var line in lines)
            Game.Line(line);
        return printed.ToString();
    }
}
