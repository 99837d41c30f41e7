/*
 * Runs the game's Player on its own PlayerPrefs file and captures everything written to the
 * console, so tests can read what each command printed. Console capture is global, so test
 * parallelization is turned off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the Player on a fresh PlayerPrefs file and keeps what the game printed.
/// </summary>
public class Run : IDisposable
{
    public readonly Game game;
    public readonly string prefs;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    public Run(string prefsFile = null)
    {
        prefs = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Console.SetOut(output);
        game = new Game(prefs);
    }

    public string Log
    {
        get { return output.ToString(); }
    }

    public string Do(params string[] commands)
    {
        // Taking the length first lets Do return only the text these commands printed.
        int start = output.GetStringBuilder().Length;
        foreach (string c in commands)
        {
            game.Run(c);
        }
        return output.ToString().Substring(start);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
