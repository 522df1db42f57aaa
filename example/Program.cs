// The start: a console host that does the Unity player's part for the scripts in src/. It registers
// the scenes of Scenes.cs, loads "Splash" and plays the commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds that each simulated frame advances timers and coroutines; the commands that act run
    /// one frame after acting.
    /// </summary>
    const float FrameLength = 0.1f;
    static readonly string[] Keys = { "FirstTimeStart", "Coins", "FloorsUnlocked", "FloorSelected", "RoomSelected", "TutorialA", "TutorialB", "RemoveAds" };

    public static void Main(string[] args)
    {
        // Exactly two arguments give the screen width and height in pixels, before any scene is
        // built; a non-number argument makes int.Parse throw.
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        Scenes.Register();
        Host.Load("Splash");
        for (string line; (line = Console.ReadLine()) != null;) Execute(line);
    }

    public static void Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the command is read as an invariant-culture float, with NaN for a
        // non-number, so the guards below can reject it: "touch 10 abc" gives [10, NaN].
        var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        bool point = numbers.Length == 2 && !numbers.Any(float.IsNaN);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
                // Seconds become whole frames, rounding half to even: wait 0.25 gives 2.5, which
                // rounds to 2 frames; zero or negative seconds run none.
                for (int i = (int)MathF.Round(numbers[0] / FrameLength); i > 0; i--) Host.Frame(FrameLength);
                break;
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "touch" when point:
            case "move" when point:
                // touch always presses; move keeps the button held if it was, so touch then move
                // drags, while move alone only hovers.
                Host.Pointer(numbers[0], numbers[1], words[0] == "touch" || Input.GetMouseButton(0));
                Host.Frame(FrameLength);
                break;
            case "release":
                // Lets go where the pointer last was, which the host needs to end a drag with a
                // drop.
                Host.Pointer(Input.mousePosition.x, Input.mousePosition.y, false);
                Host.Frame(FrameLength);
                break;
            case "send" when words.Length == 3:
                if (Find(words[1]) is GameObject target) target.SendMessage(words[2]);
                else Console.WriteLine("No active object " + words[1]);
                break;
            case "load" when words.Length == 2:
                Host.Load(words[1]);
                break;
            case "show":
                Show();
                break;
            // Also reached when a known command has the wrong count or kind of arguments.
            default:
                Console.WriteLine("Unknown command, name or number: " + line.Trim() + " (commands: wait S, click NAME, touch X Y, move X Y, release, send NAME METHOD, load SCENE, show)");
                break;
        }
    }

    static void Click(string name)
    {
        var button = Find(name)?.GetComponent<Button>();
        if (button == null) Console.WriteLine("No active button " + name);
        else if (!button.interactable) Console.WriteLine(name + " is not interactable");
        else
        {
            // Selection is set before onClick runs, so a script reading the selected object sees
            // this button; the frame after lets a queued scene load happen.
            EventSystem.current.currentSelectedGameObject = button.gameObject;
            button.onClick();
            Host.Frame(FrameLength);
        }
    }

    /// <summary>
    /// First match in the depth-first order of Active, so a repeated name finds the earliest
    /// object; inactive subtrees are never searched.
    /// </summary>
    public static GameObject Find(string name) => Active().Select(a => a.gameObject).FirstOrDefault(g => g.name == name);

    // The active objects of the loaded scene, depth first, with their depth in the hierarchy.
    static IEnumerable<(GameObject gameObject, int depth)> Active() => Host.Roots.ToList().SelectMany(r => Active(r.transform, 0));

    /// <summary>
    /// An inactive object yields nothing, hiding its whole subtree; otherwise it comes before its
    /// children, each one level deeper.
    /// </summary>
    static IEnumerable<(GameObject, int)> Active(Transform t, int depth) => !t.gameObject.activeSelf ? Enumerable.Empty<(GameObject, int)>() :
        Enumerable.Range(0, t.childCount).SelectMany(i => Active(t.GetChild(i), depth + 1)).Prepend((t.gameObject, depth));

    static void Show()
    {
        Console.WriteLine("Scene " + Host.Scene);
        foreach (var (g, depth) in Active())
        {
            var line = new string(' ', 2 * depth) + g.name;
            if (g.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            if (g.GetComponent<Button>() is Button button) line += button.interactable ? " [button]" : " [button, not interactable]";
            // Colliders get their screen position through the main camera, giving coordinates that
            // touch can aim at.
            if (g.GetComponent<Collider>() != null && Camera.main is Camera camera)
            {
                var p = camera.WorldToScreenPoint(g.transform.position);
                line += string.Format(CultureInfo.InvariantCulture, " at {0:F0} {1:F0}", p.x, p.y);
            }
            Console.WriteLine(line);
        }
        // Unset keys print as 0.
        Console.WriteLine(string.Join(" ", Keys.Select(k => k + "=" + PlayerPrefs.GetInt(k))));
    }
}
