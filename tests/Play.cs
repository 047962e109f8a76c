using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// GameManager's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as example/ does: its scenes, its commands, its screen.
/// </summary>
static class Play
{
    /// <summary>
    /// Title, home, character (with the cursor on coal), ready, then the explain screen.
    /// </summary>
    public const string ToExplain = "tap Space\ntap Space\ntap Space\ntap Space\n";

    /// <summary>
    /// A fresh start of the program, with the settings at their defaults.
    /// </summary>
    public static string Boot(string script = "")
    {
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
        {
            Engine.Release(key);
        }
        Engine.ReleaseMouse();
        new OptionProcess().ResetOption();
        GameManager.selectButton[(int) Menu.character] = Button.coal;
        GameManager.archievements = new bool[5];
        return Run(() => Program.Boot(), "wait\n" + script);
    }

    public static string Run(string script)
    {
        return Run(() => { }, script);
    }

    private static string Run(Action first, string script)
    {
        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            first();
            Program.Run(new StringReader(script));
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    /// <summary>
    /// The object's line on the screen, as `show` prints it.
    /// </summary>
    public static string Shown(string name) => Program.Describe(Find(name));

    public static string Text(string name) => Find(name).GetComponent<TextMesh>()?.text ?? Find(name).GetComponent<Text>().text;
}
