using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays example/'s scenes from its commands, from an empty save, and returns what they print.
public abstract class Session
{
    readonly StringWriter output = new StringWriter();

    protected Session()
    {
        Console.SetOut(output);
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        (Screen.width, Screen.height) = (1280, 720);
        ConsoliAds.Instance.interstitialsShown = 0;
    }

    protected string Play(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) Program.Execute(command);
        return output.ToString();
    }

    protected static void Save(params (string key, int value)[] values)
    {
        foreach (var (key, value) in values) PlayerPrefs.SetInt(key, value);
    }

    protected static int Saved(string key) => PlayerPrefs.GetInt(key);

    protected static GameObject Find(string name) => Program.Find(name);

    // Where an object stands on the screen: a UI object's position, else its point from the main camera.
    protected static Vector3 ScreenPoint(string name)
    {
        var t = Find(name).transform;
        return t is RectTransform ? t.position : Camera.main.WorldToScreenPoint(t.position);
    }

    protected static string Point(Vector3 p) => FormattableString.Invariant($"{p.x:F0} {p.y:F0}");

    protected string Drag(string name, Vector3 to) => Play("touch " + Point(ScreenPoint(name)), "move " + Point(to), "release");

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Dot(expected - actual, expected - actual) < 1e-4f, expected + " != " + actual);
}
