// Stand-in for Unity's player (the host program): it creates the objects that the first scene
// holds, runs the player loop, and ends on Application.Quit() or after --frames N.
// Usage: mono Player.exe [--frames N] [--persistent DIR] [--data DIR]
using System;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Player
{
    /// <summary>The first scene: one line per component, on the root object, in the scene's order.</summary>
    public static GameObject LoadFirstScene()
    {
        var root = new GameObject("ZenretecCreate");
        root.AddComponent<ZenretecCreate>();
        root.AddComponent<VersionManager>();
        root.AddComponent<LanguageManager>();
        root.AddComponent<StartUpManager>();
        return root;
    }

    /// <summary>Points the engine at the project: dataPath is src/ (Unity's Assets folder).</summary>
    public static void Configure(string dataPath, string persistentPath)
    {
        Application.dataPath = dataPath ?? FindDataPath();
        Application.persistentDataPath = persistentPath
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zenretec");
    }

    static string FindDataPath()
    {
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj"))) return Path.Combine(dir.FullName, "src");
        }
        throw new DirectoryNotFoundException("src/ not found above " + AppDomain.CurrentDomain.BaseDirectory + "; pass --data");
    }

    /// <summary>Runs frames until Application.Quit() or the frame limit; returns the frames run.</summary>
    public static int Run(int frames, int frameMilliseconds = 16)
    {
        int n = 0;
        while (!PlayerLoop.quitRequested && (frames < 0 || n < frames))
        {
            PlayerLoop.RunFrame();
            n++;
            if (frameMilliseconds > 0) Thread.Sleep(frameMilliseconds);
        }
        PlayerLoop.Shutdown();
        return n;
    }

    public static int Main(string[] args)
    {
        int frames = -1;
        string persistent = null, data = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--frames": frames = int.Parse(args[++i]); break;
                case "--persistent": persistent = args[++i]; break;
                case "--data": data = args[++i]; break;
                default: Console.Error.WriteLine("unknown argument " + args[i]); return 2;
            }
        }
        Configure(data, persistent);
        LoadFirstScene();
        int n = Run(frames);
        Console.WriteLine("Player: ended after " + n + " frames" + (PlayerLoop.quitRequested ? " (Application.Quit)" : ""));
        return 0;
    }
}
