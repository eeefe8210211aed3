using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the example (the start command's program) in a folder of its own on the given commands,
/// as a player would, and returns what it printed.
/// </summary>
static class Play
{
    public static string NewFolder()
    {
        var dir = Path.Combine(Path.GetTempPath(), "pet-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(string commands, string dir = null, int seed = 1)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = dir ?? NewFolder(),
        };
        start.Environment["RANDOM_SEED"] = seed.ToString();
        using var process = Process.Start(start);
        var error = process.StandardError.ReadToEndAsync();
        process.StandardInput.Write(commands.Replace(";", "\n") + "\n");
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output + error.Result;
    }

    /// <summary>A new folder holding a saved player made of the given PlayerData elements.</summary>
    public static string Player(string data)
    {
        var dir = NewFolder();
        File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"), "playerData=string:<PlayerData>" + data + "</PlayerData>\n");
        return dir;
    }

    /// <summary>The saved player data (PlayerPrefs file) of a run's folder.</summary>
    public static string Saved(string dir)
    {
        return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt"));
    }
}

/// <summary>
/// The example's start run in this process (once), so a caller can open a popup through the state
/// machine; the save goes to a folder of its own.
/// </summary>
static class InProcessGame
{
    public static void Start()
    {
        if (UnityEngine.Object.FindObjectOfType<DecidePopupConnector>(true) == null)
        {
            Directory.SetCurrentDirectory(Play.NewFolder());
            Console.SetIn(new StringReader("wait 1\ntap Play\nwait 2"));
            Assembly.Load("Example").EntryPoint.Invoke(null, null);
        }
    }

    /// <summary>Runs the commands (split at ';') and returns what was printed.</summary>
    public static string Run(string commands)
    {
        return Printed(() => Host.Run(new StringReader(commands.Replace(";", "\n"))));
    }

    public static string Printed(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }
}
