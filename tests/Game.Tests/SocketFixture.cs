using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The program started against the server stand-in (with its sample resources): the start runs
/// through Lua's version check and the resource update to the login scene, and logs the saved user
/// in on the web API, then on the game socket.
/// </summary>
public class SocketFixture : IDisposable
{
    /// <summary>The id that the server stand-in's web login gives the first name it sees, the saved user's.</summary>
    public const int UserId = 1001;
    public readonly GameServer server = new GameServer(0, 0, FindFiles()) { Output = null };
    readonly string persistent = Path.Combine(Path.GetTempPath(), "game-socket-" + Guid.NewGuid().ToString("N"));
    public readonly string settings;

    public SocketFixture() : this(true)
    {
    }

    /// <summary>Without a saved user the program waits on the login screen, connected.</summary>
    protected SocketFixture(bool savedUser)
    {
        PlayerLoop.Reset();
        server.Start();
        Player.Configure(null, persistent);
        settings = Path.Combine(Application.persistentDataPath, "settings.json");
        File.WriteAllText(settings, new JObject
        {
            ["ServerHostManager"] = new JObject
            {
                ["defaultIP"] = "http://127.0.0.1:" + server.HttpPort + "/zenretec/0.1/actor/cgi1.php?",
                ["httpStaticServersHostList"] = JArray.FromObject(new[] { new IP_Port("127.0.0.1", server.HttpPort) }),
                ["socketStaticServersHostList"] = JArray.FromObject(new[] { new IP_Port("127.0.0.1", server.SocketPort) }),
            },
        }.ToString());
        if (savedUser)
        {
            // Saved with a stale id: the start logs its name in on the web API, which gives its id.
            var user = new USER { ID = 7, Login_Name = "tester" };
            UserManager.current = user;
            UserManager.SetCurrentUser(user);
            UserManager.current = null;
        }

        Player.LoadFirstScene(settings);
        RunUntil(() => savedUser ? SocketManager.HasInstance.IsSocketLogined : SocketConnection.Instance.IsServerConnected, 60);
    }

    public static string FindFiles()
    {
        var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "GameServer", "files")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "stubs", "GameServer", "files");
    }

    public void RunUntil(Func<bool> done, float seconds)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            Player.Run(1, 10);
        }
    }

    /// <summary>True when the server got a message holding every one of these texts.</summary>
    public bool ServerGot(params string[] texts)
    {
        return server.ReceivedSnapshot().Any(r => texts.All(r.Contains));
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        server.Stop();
        UserManager.current = null;
        Directory.Delete(persistent, true);
    }
}
