/*
 * Drives the game from a text script. Main builds the scenes and loads Menu. Run then turns each
 * input line into key, mouse or pointer changes that Engine holds, or into calls of
 * Engine.RunFrame, which is the only thing that moves the game on. A key change takes effect at
 * the next frame, because Input compares each frame's held keys with those of the frame before.
 * The show command prints every active object through Describe, whose numbers are rounded so the
 * output stays stable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part in Unity's place: registers the scenes, loads Menu, and runs frames on the
/// commands read from standard input, printing what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Boot();
        Run(Console.In);
    }

    public static void Boot()
    {
        Scenes.Register();
        // No frame is running yet, so Engine builds Menu at once instead of waiting for a frame's
        // end.
        SceneManager.LoadScene("Menu");
    }

    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
            {
                continue;
            }
            try
            {
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // A failing line is reported and the loop goes on with the next one. Behaviours
                // are called through reflection, so their exceptions arrive wrapped, and the inner
                // one carries the real message.
                Console.WriteLine("? " + line + ": " + (e.InnerException ?? e).Message);
            }
        }
    }

    private static void Command(string[] words)
    {
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "press":
                Press(arg, true);
                break;

            case "release":
                Press(arg, false);
                break;

            // Takes two frames: the first sees the key go down and the second sees it go up. A tap
            // therefore also spends two frames of game time.
            case "tap":
                Press(arg, true);
                Engine.RunFrame();
                Press(arg, false);
                Engine.RunFrame();
                break;

            case "wait":
                // With no count, one frame runs. A word that is not a number makes int.Parse
                // throw, and Run reports it.
                int frames = arg == null ? 1 : int.Parse(arg);
                for (int i = 0; i < frames; i++)
                {
                    Engine.RunFrame();
                }
                break;

            case "hover":
                // With no name, the pointer leaves every object. Otherwise the first object with
                // that name is used, inactive ones included, and the enter and exit messages go
                // out at the next frame.
                Engine.Point(arg == null ? null : Engine.Objects.FirstOrDefault(o => o.name == arg) ?? throw new ArgumentException("no object named " + arg));
                break;

            case "show":
                foreach (GameObject obj in Engine.Objects.Where(o => o.activeSelf))
                {
                    Console.WriteLine(Describe(obj));
                }
                break;

            default:
                throw new ArgumentException("unknown command");
        }
    }

    private static void Press(string key, bool down)
    {
        // Mouse0 stands for the left button, the only one Input tracks. Every other word must be a
        // KeyCode name spelled exactly, or Enum.Parse throws.
        if (key == "Mouse0")
        {
            if (down)
            {
                Engine.PressMouse();
            }
            else
            {
                Engine.ReleaseMouse();
            }
            return;
        }
        KeyCode code = Enum.Parse<KeyCode>(key ?? throw new ArgumentException("which key?"));
        if (down)
        {
            Engine.Press(code);
        }
        else
        {
            Engine.Release(code);
        }
    }

    public static string Describe(GameObject obj)
    {
        // Gives one line per object: its name and position, then a part for each TextMesh, Text,
        // SpriteRenderer and Image it carries, in that order.
        string line = obj.name + " " + Pair(obj.transform.position.x, obj.transform.position.y);
        TextMesh mesh = obj.GetComponent<TextMesh>();
        if (mesh != null)
        {
            line += " text \"" + Escape(mesh.text) + "\" " + Paint(mesh.color);
        }
        Text text = obj.GetComponent<Text>();
        if (text != null)
        {
            line += " text \"" + Escape(text.text) + "\"";
        }
        SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            // If there is no sprite, the sprite name is left empty.
            line += " sprite " + renderer.sprite?.name + " " + Paint(renderer.color);
        }
        Image image = obj.GetComponent<Image>();
        if (image != null)
        {
            line += " image " + Paint(image.color) + " size " + Pair(image.rectTransform.sizeDelta.x, image.rectTransform.sizeDelta.y);
        }
        return line;
    }

    /// <summary>
    /// Newlines become a backslash and n, so a text with several lines stays on one output line.
    /// </summary>
    private static string Escape(string s) => (s ?? "").Replace("\n", "\\n");

    /// <summary>
    /// Rounds to three places and always prints with a dot, whatever the machine's culture. For
    /// example, 0.1f is slightly above 0.1 as a double but prints as 0.1, giving the colour (1, 1,
    /// 1, 0.1).
    /// </summary>
    private static string Number(float f) => Math.Round(f, 3).ToString(CultureInfo.InvariantCulture);

    private static string Pair(float x, float y) => "(" + Number(x) + ", " + Number(y) + ")";

    private static string Paint(Color c) => "(" + Number(c.r) + ", " + Number(c.g) + ", " + Number(c.b) + ", " + Number(c.a) + ")";
}
