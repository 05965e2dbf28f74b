// The host's part, what Unity's player does: builds the first scene, runs frames, reads typed commands.
using System;
using System.Globalization;
using SydaTia.Game;
using UnityEngine;

public static class Host
{
    /// <summary>Builds the first scene and runs the frames of the start.</summary>
    public static void Start()
    {
        Engine.Reset();
        new GameObject("FunctionDelegate").AddComponent<FunctionDelegate>();
        new GameObject("GameMgr").AddComponent<GameMgr>();
        Engine.RunSeconds(2);
    }

    /// <summary>Runs one typed command and returns what it prints; null for quit.</summary>
    public static string Execute(string line)
    {
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        var arg = parts.Length > 1 ? parts[1].Trim() : null;
        switch (parts[0])
        {
            case "wait":
                Engine.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "tap":
                return Engine.Tap(arg);
            case "show":
                return Engine.Show(arg);
            case "key":
                Engine.Key(arg);
                Engine.Run(1);
                return "";
            case "quit":
                Application.Quit();
                return null;
            default:
                return "commands: wait S, tap PATH, show [PATH], key K, quit";
        }
    }

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var output = Execute(line);
            if (output == null) return;
            if (output.Length > 0) Console.WriteLine(output.TrimEnd());
        }
        Application.Quit();
    }
}
