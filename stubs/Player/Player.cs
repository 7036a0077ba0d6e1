// Stand-in for Unity's player (the host program): it creates the objects that the first scene
// holds, runs the player loop, and ends on Application.Quit() or after --frames N.
// The scene's serialized values that name servers come from settings.json (or --settings FILE).
// Usage: mono Player.exe [--frames N] [--persistent DIR] [--data DIR] [--settings FILE]
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class Player
{
    /// <summary>The first scene: one line per component, on the root object, in the scene's order.</summary>
    public static GameObject LoadFirstScene(string settingsFile = null)
    {
        var settings = JObject.Parse(File.ReadAllText(settingsFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.json")));
        var root = new GameObject("ZenretecCreate");
        root.SetActive(false);
        root.AddComponent<ZenretecCreate>();
        root.AddComponent<VersionManager>();
        root.AddComponent<LanguageManager>();
        root.AddComponent<StartUpManager>();
        root.AddComponent<SocketManager>();
        root.AddComponent<SocketHeartBeat>();
        root.AddComponent<SocketPing>();
        root.AddComponent<ServerHostManager>();
        root.AddComponent<PingServerManager>();
        root.AddComponent<SocketConnection>();
        foreach (var component in root.GetComponents<Component>()) Apply(component, settings);
        root.SetActive(true);
        return root;
    }

    /// <summary>Sets a component's serialized fields (any access, static too) from its settings entry.</summary>
    static void Apply(Component component, JObject settings)
    {
        var values = settings[component.GetType().Name] as JObject;
        if (values == null) return;
        foreach (var p in values.Properties())
        {
            var field = component.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null) throw new MissingFieldException(component.GetType().Name, p.Name);
            field.SetValue(field.IsStatic ? null : component, p.Value.ToObject(field.FieldType));
        }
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
        return n;
    }

    public static int Main(string[] args)
    {
        int frames = -1;
        string persistent = null, data = null, settings = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--frames": frames = int.Parse(args[++i]); break;
                case "--persistent": persistent = args[++i]; break;
                case "--data": data = args[++i]; break;
                case "--settings": settings = args[++i]; break;
                default: Console.Error.WriteLine("unknown argument " + args[i]); return 2;
            }
        }
        Configure(data, persistent);
        LoadFirstScene(settings);
        int n = Run(frames);
        PlayerLoop.Reset();
        Console.WriteLine("Player: ended after " + n + " frames" + (PlayerLoop.quitRequested ? " (Application.Quit)" : ""));
        return 0;
    }
}
