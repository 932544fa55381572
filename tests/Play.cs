using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example does, from a fresh start, and reads what it shows.</summary>
static class Play
{
    static StringWriter screen;

    /// <summary>A fresh start at scene 0; the prefs a test sets first stand for a saved game.</summary>
    public static void Start(params (string key, int value)[] saved)
    {
        screen = new StringWriter();
        System.Console.SetOut(screen);
        Constants.CurrentCharacter = 0;
        Constants.modeSpecificCharacterSelection = false;
        Program.Start();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Do("frames 1");
    }

    /// <summary>A fresh start, then on into the level scene.</summary>
    public static void ToLevel(params (string key, int value)[] saved)
    {
        Start(saved);
        Enter();
    }

    /// <summary>From the main menu through level selection and loading into the level scene.</summary>
    public static void Enter()
    {
        Do("click PlayButton PlayButton", "frames 1", "click StartButton StartButton", "frames 8");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    public static string Printed { get { return screen.ToString(); } }

    /// <summary>The printed lines that begin with the prefix, less the prefix.</summary>
    public static string[] Lines(string prefix)
    {
        return Printed.Split(System.Environment.NewLine).Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length)).ToArray();
    }

    public static int Count(string text)
    {
        return (Printed.Length - Printed.Replace(text, "").Length) / text.Length;
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }
    public static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
}
