/*
 * Drives the loaded scene from typed lines. Each line is split on spaces, dispatched on its first
 * word, and turned into a button press, a mouse drag, a key press, a wait or a printout, each
 * advanced with Host.Frame. Construction runs one frame, so Start calls happen before the first
 * command. Path gives the names that clicks match and that Show prints. Bad words or numbers in a
 * line are reported and the run goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands: click NAME [N], wait SECONDS, drag X1 Y1 X2 Y2, key space, show, # comment.
/// </summary>
public class Commands
{
    /// <summary>
    /// Runs the loaded scene's first frame, where the Start calls happen.
    /// </summary>
    public Commands()
    {
        Host.Frame();
    }

    /// <summary>
    /// The object's names from the scene's root down, without "(Clone)".
    /// </summary>
    public static string Path(Transform _transform)
    {
        // "(Clone)" is dropped so that instantiated copies answer to their prefab's name.
        string path = _transform.gameObject.name.Replace("(Clone)", "");
        // The topmost ancestor is left out, so a button at Scene/MainMenu/shop_btn gives
        // "MainMenu/shop_btn", and a root object gives only its own name.
        for (var t = _transform.parent; t != null && t.parent != null; t = t.parent)
            path = t.gameObject.name.Replace("(Clone)", "") + "/" + path;
        return path;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
    /// </summary>
    static float F(string _value) => float.Parse(_value, CultureInfo.InvariantCulture);

    public static void Frames(float _seconds)
    {
        // Assumes 60 frames a second: "wait 1.5" runs RoundToInt(90) = 90 frames, while "wait
        // 0.001" and any negative wait run none.
        for (int a = 0, n = Mathf.RoundToInt(_seconds * 60); a < n; a++)
            Host.Frame();
    }

    public void Run(string _line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless.
        var w = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank and # lines are neither echoed nor run.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        Console.WriteLine("> " + _line.Trim());
        try
        {
            switch (w[0])
            {
                case "click":
                    // The index is 1-based and defaults to 1; "click x 0" indexes buttons[-1],
                    // throws IndexOutOfRangeException and is reported as a bad command.
                    Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                    Host.Frame();
                    break;
                case "wait":
                    Frames(F(w[1]));
                    break;
                case "drag":
                    Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
                    break;
                case "key":
                    // Names are matched case-insensitively, so "space" finds KeyCode.Space; an
                    // unknown name throws ArgumentException and lands in the catch.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                    Host.Frame();
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + w[0]);
                    break;
            }
        }
        catch (Exception x) when (x is FormatException || x is OverflowException || x is ArgumentException || x is IndexOutOfRangeException)
        {
            // Only parse errors, bad key names and missing words are caught; any other exception
            // ends the run.
            Console.WriteLine("bad command: " + _line.Trim());
        }
    }

    /// <summary>
    /// Presses the Nth active button whose path ends with NAME.
    /// </summary>
    public void Click(string _name, int _index)
    {
        // Adding "/" to both sides matches whole path segments, so "start_btn" finds
        // ".../start_btn" but not ".../restart_btn"; FindObjectsOfType returns only active
        // objects.
        var buttons = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => ("/" + Path(b.transform)).EndsWith("/" + _name)).ToArray();
        if (buttons.Length < _index)
            Console.WriteLine("no active button " + _name + (_index > 1 ? " " + _index : ""));
        else if (!buttons[_index - 1].Press())
            Console.WriteLine(_name + " is not interactable");
    }

    static void Drag(Vector2 _from, Vector2 _to)
    {
        // Presses at the start, moves in ten equal steps and releases at the end, one frame each
        // (12 frames); from (0,0) to (10,0) the steps are (1,0) through (10,0).
        Input.SetMouse(_from, true);
        Host.Frame();
        for (int a = 1; a <= 10; a++)
        {
            Input.SetMouse(_from + (_to - _from) * (a / 10f), true);
            Host.Frame();
        }
        Input.SetMouse(_to, false);
        Host.Frame();
    }

    /// <summary>
    /// Prints the screen: each active text and button, the new-soldier popup and each living unit.
    /// </summary>
    public void Show()
    {
        // Prints in a fixed order: non-empty texts, all buttons, popups whose root has the "Show"
        // bool set, then units with positions to one decimal.
        foreach (var t in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => !string.IsNullOrEmpty(t.text)))
            Console.WriteLine("text " + Path(t.transform) + ": " + t.text);
        foreach (var b in UnityEngine.Object.FindObjectsOfType<Button>())
            Console.WriteLine("button " + Path(b.transform) + (b.interactable ? "" : " (not interactable)"));
        foreach (var p in UnityEngine.Object.FindObjectsOfType<MergeNewShower>().Where(p => p.root.GetBool("Show")))
            Console.WriteLine("popup " + Path(p.transform) + ": " + p.title_txt.text);
        foreach (var u in UnityEngine.Object.FindObjectsOfType<Characater>())
            Console.WriteLine("unit " + (u.isEnemy ? "enemy " : "friend ") + u.Name + " at " + u.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture)
                + "," + u.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture) + " hp " + u.nowHp);
    }
}
