// The start: stands in for Unity's player on the device. It builds the scenes from the game's
// classes, runs the player loop and reads typed commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Game
{
    public Game(string prefsFile)
    {
        // Static engine and game state are cleared first, so a new Game starts from nothing; the
        // prefs file is opened before any scene is built.
        Engine.Reset();
        Statics.Reset();
        PlayerPrefs.Open(prefsFile);
        // Both scenes must be registered before LoadLevel(0) asks for the loader; one Step then
        // runs the first frame before any command is read.
        Engine.RegisterScene(0, Scenes.BuildLoader);
        Engine.RegisterScene(1, Scenes.BuildGame);
        Application.LoadLevel(0);
        Engine.Step();
    }

    public bool quit
    {
        get { return Engine.quitRequested; }
    }

    public void Wait(float seconds)
    {
        // At least one frame always runs. With a frame time of 1/60 s, wait 0.5 gives 30 steps and
        // wait 0 still gives 1; the loop stops early once a quit is requested.
        int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime));
        for (int i = 0; i < frames && !quit; i++)
        {
            Engine.Step();
        }
    }

    // Runs one command; false once the run has ended.
    public bool Run(string line)
    {
        // Splits the line into the command and the rest of the line; the rest is trimmed and used
        // whole as the argument.
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // Parsed with the invariant culture, so the number needs a dot as its decimal
                // mark; text that is not a number makes float.Parse throw out of Run.
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "screen":
                Console.Write(Screen());
                break;
            case "quit":
                Engine.Quit();
                return false;
            default:
                // Any other word goes to the scenes; a false result means no scene knows the
                // command.
                if (!Scenes.Command(this, words[0], arg))
                {
                    Console.WriteLine("unknown command: " + line);
                }
                break;
        }
        // A command that led the game to request a quit also ends the run here, after Engine.Quit.
        if (quit)
        {
            Engine.Quit();
            return false;
        }
        return true;
    }

    public string Screen()
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine("scene " + Application.loadedLevel + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        Scenes.Describe(text);
        foreach (string drawn in GUI.drawn)
        {
            text.AppendLine("gui " + drawn);
        }
        foreach (Material drawn in Graphics.drawn)
        {
            text.AppendLine("image effect " + drawn.shader.name);
        }
        return text.ToString();
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "PlayerPrefs.json";
        // Scans name/value pairs, so a --prefs given as the last argument is ignored, and the last
        // complete one wins.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs")
            {
                prefs = args[i + 1];
            }
        }
        Game game = new Game(prefs);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each input line is echoed with a > mark before its output.
            Console.WriteLine("> " + line.Trim());
            if (!game.Run(line))
            {
                return 0;
            }
        }
        // Input ran out without a quit command, so the run is ended the same way.
        game.Run("quit");
        return 0;
    }
}
