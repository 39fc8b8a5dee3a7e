using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh scene built by the start's own code, with a temporary PlayerPrefs file, played
/// through the start's commands; what the game prints is kept for the test.
/// </summary>
public sealed class Game : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    readonly StringWriter errors = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly TextWriter consoleErrors = Console.Error;
    readonly Host host = new Host();

    /// <summary>Progress 0 means nothing saved, as on a first start.</summary>
    public Game(int unlockedLevel = 0, bool fullVersion = false)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        if (unlockedLevel > 0)
        {
            PlayerPrefs.SetInt("unlockedLevel", unlockedLevel);
        }
        if (fullVersion)
        {
            PlayerPrefs.SetInt("fullVersion", 1);
        }
        Console.SetOut(output);
        Console.SetError(errors);
        Restart();
    }

    /// <summary>
    /// Starts the game again, as the program does, keeping the saved progress; returns what the
    /// start printed.
    /// </summary>
    public string Restart()
    {
        output.GetStringBuilder().Clear();
        host.Start();
        return output.ToString();
    }

    /// <summary>
    /// Runs the commands; returns what the game printed meanwhile. An exception that the game
    /// logged (Debug.LogException) fails the test.
    /// </summary>
    public string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            host.Execute(command);
        }
        Assert.Equal("", errors.ToString());
        return output.ToString();
    }

    /// <summary>Opens mission n from the mission select and lets the level start.</summary>
    public string Play(int mission)
    {
        return Do("tap Mission " + mission, "tap TapToContinue", "wait 1");
    }

    public string Cut(params int[] ids)
    {
        return Taps("WireCutterButton", "Wire_Button_", ids);
    }

    public string Unscrew(params int[] ids)
    {
        return Taps("ScrewdriverButton", "Screw_Button_", ids) + Do("wait 0.1");
    }

    public string Jump(params int[] ids)
    {
        return Taps("JumperWireButton", "Jumpwire_Button_", ids);
    }

    public string Probe(params int[] ids)
    {
        return Taps("MultimeterButton", "Multicet_Button_", ids);
    }

    string Taps(string tool, string button, int[] ids)
    {
        List<string> commands = new List<string> { "tap " + tool };
        foreach (int id in ids)
        {
            commands.Add("tap " + button + id);
        }
        return Do(commands.ToArray());
    }

    public LevelPrototype Level
    {
        get { return GameObject.Find("Controler").GetComponent<LevelPrototype>(); }
    }

    public AudioManager Audio
    {
        get { return GameObject.Find("AudioManager").GetComponent<AudioManager>(); }
    }

    public static GameObject Shown(string name)
    {
        List<GameObject> shown = Host.Shown(name);
        Assert.NotEmpty(shown);
        return shown[0];
    }

    public static bool IsShown(string name)
    {
        return Host.Shown(name).Count > 0;
    }

    public static string TextOf(string name)
    {
        return Shown(name).GetComponent<Text>().text;
    }

    public static bool Taps(string name)
    {
        return Host.WhyNoTap(Shown(name)) == null;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(consoleErrors);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
        File.Delete(prefs);
    }
}
