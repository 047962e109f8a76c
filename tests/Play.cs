using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

    private static readonly Dictionary<FieldInfo, object> fresh = typeof(GameManager).GetFields(BindingFlags.Static | BindingFlags.Public)
        .ToDictionary(field => field, field => field.GetValue(null) is Array array ? array.Clone() : field.GetValue(null));

    /// <summary>
    /// From the title to the battle's first frames of play, with the weapon that pick chooses.
    /// </summary>
    public static string Battle(string pick = "")
    {
        return Boot("tap Space\ntap Space\n" + pick + "tap Space\ntap Space\ntap Space\nwait 241\n");
    }

    /// <summary>
    /// A fresh start of the program: GameManager's statics as a new process has them.
    /// </summary>
    public static string Boot(string script = "")
    {
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
        {
            Engine.Release(key);
        }
        Engine.ReleaseMouse();
        foreach (FieldInfo field in fresh.Keys)
        {
            field.SetValue(null, fresh[field] is Array array ? array.Clone() : fresh[field]);
        }
        return Capture(Program.Boot) + Run("wait\n" + script);
    }

    public static string Run(string script)
    {
        return Capture(() => Program.Run(new StringReader(script)));
    }

    /// <summary>
    /// Runs frames until done, for at most a minute of play unless frames says otherwise.
    /// </summary>
    public static string Until(Func<bool> done, int frames = 3600)
    {
        string output = Capture(() =>
        {
            for (int i = 0; i < frames && !done(); i++)
            {
                Engine.RunFrame();
            }
        });
        Assert.True(done(), "not done at " + GameManager.gameSec + " s");
        return output;
    }

    private static string Capture(Action play)
    {
        TextWriter stdout = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    public static GameObject With<T>() => Engine.Objects.FirstOrDefault(o => o.GetComponent<T>() != null);

    public static int Count<T>() => Engine.Objects.Count(o => o.GetComponent<T>() != null);

    public static Vector3 Rugie => With<RugieProcess>().transform.position;

    public static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    /// <summary>
    /// The object's line on the screen, as `show` prints it.
    /// </summary>
    public static string Shown(string name) => Program.Describe(Find(name));

    public static string Text(string name) => Find(name).GetComponent<TextMesh>()?.text ?? Find(name).GetComponent<Text>().text;
}
