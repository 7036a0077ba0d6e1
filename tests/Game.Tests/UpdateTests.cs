using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The update jobs of the start: each test starts the program against the server stand-in set up
/// for its case (a settings file from stubs/GameServer/cases, files copied and changed).
/// </summary>
public class UpdateTests : Scene, IDisposable
{
    static readonly string Files = SocketFixture.FindFiles();
    /// <summary>
    /// The cases folder sits beside the sample files folder.
    /// </summary>
    static readonly string Cases = Path.Combine(Files, "..", "cases");
    GameServer server;
    /// <summary>
    /// Filled from the server's Output callback and read by the test, so every access locks the
    /// list.
    /// </summary>
    readonly List<string> served = new List<string>();
    /// <summary>
    /// Filled by OnLog. It records lines such as the "Application.OpenURL" ones that the installer
    /// checks look for.
    /// </summary>
    readonly List<string> logged = new List<string>();

    public UpdateTests()
    {
        // Hooked in the constructor, so messages from the very start of the program are kept.
        Application.logMessageReceived += OnLog;
        // The server choice waits 8 game seconds; a faster game clock shortens the starts.
        Time.timeScale = 4f;
    }

    void OnLog(string text, string stack, LogType type)
    {
        lock (logged)
        {
            logged.Add(text);
        }
    }

    /// <summary>Starts the server stand-in with a case's settings (and files), then the program.</summary>
    void Start(string serverSettings, string files = null, bool skipVersionUpdate = true)
    {
        // Resetting the loop and stopping any earlier server lets one test call Start several
        // times.
        PlayerLoop.Reset();
        server?.Stop();
        // The server is built with ports of 0 here, and the written settings use the HttpPort and
        // SocketPort it reports once started.
        server = new GameServer(0, 0, files ?? Files, serverSettings) { Output = line => { lock (served) served.Add(line); } };
        server.Start();
        // skipVersionUpdate is true unless a test passes false, so most cases skip the version
        // check.
        string settings = Path.Combine(Application.persistentDataPath, "settings.json");
        File.WriteAllText(settings, new JObject
        {
            ["ServerHostManager"] = new JObject
            {
                ["defaultIP"] = "http://127.0.0.1:" + server.HttpPort + "/zenretec/0.1/actor/cgi1.php?",
                ["httpStaticServersHostList"] = JArray.FromObject(new[] { new IP_Port("127.0.0.1", server.HttpPort) }),
                ["socketStaticServersHostList"] = JArray.FromObject(new[] { new IP_Port("127.0.0.1", server.SocketPort) }),
            },
            ["VersionManager"] = new JObject { ["skipVersionUpdate"] = skipVersionUpdate },
        }.ToString());
        Player.LoadFirstScene(settings);
    }

    static string Settings(string name)
    {
        return Path.Combine(Cases, name + ".json");
    }

    /// <summary>The forced update's URL names the server's port, known once it runs.</summary>
    void ReplyDownloadUrl(string file)
    {
        lock (server.ApiReplies)
        {
            // ApiReplies is locked because the server reads it while serving. This overrides the
            // getDownloadURL reply with a file under the server's client/app path.
            server.ApiReplies["Server.getDownloadURL"] = "http://127.0.0.1:" + server.HttpPort + "/client/app/" + file;
        }
    }

    /// <summary>A copy of the sample files, changed.</summary>
    string CopyFiles(Action<string> change)
    {
        // A fresh GUID folder keeps the copies of different tests apart.
        string copy = Path.Combine(persistent, "files-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(Files, "*", SearchOption.AllDirectories))
        {
            // Stripping the Files prefix keeps each file's relative path inside the copy.
            string target = copy + file.Substring(Files.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        // The change receives the copy's client folder, where configs and resources live.
        change(Path.Combine(copy, "client"));
        return copy;
    }

    void RunUntil(Func<bool> done, float seconds = 60)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            // Fails after the given seconds of real time, 60 by default. Each pass runs one frame.
            Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            Player.Run(1, 5);
        }
    }

    bool Served(string text)
    {
        lock (served)
        {
            return served.Any(line => line.Contains(text));
        }
    }

    bool Logged(string text)
    {
        lock (logged)
        {
            return logged.Any(line => line.Contains(text));
        }
    }

    static bool AtLogin()
    {
        // The login stage counts as reached once GameManager exists and its logic is Login.
        return GameManager.Instance != null && GameManager.Instance.mLogic == StartUpLogic.Login;
    }

    static UpgradeScript Upgrade
    {
        get { return UIManager.Instance.GetPlaneGameObject("UpgradePanel").GetComponent<UpgradeScript>(); }
    }

    /// <summary>
    /// Restores the log hook, the time scale and the server before the Scene's own cleanup.
    /// </summary>
    public new void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Time.timeScale = 1f;
        server?.Stop();
        base.Dispose();
    }

    [Fact]
    public void LanguagePackIsUnpackedAndRead()
    {
        Start(Settings("language-pack"));
        RunUntil(AtLogin);
        // The pack is unpacked under persistent storage, including the French folder, and its
        // values are then read back.
        Assert.True(File.Exists(Path.Combine(persistent, "lang/config.json")));
        Assert.True(File.Exists(Path.Combine(persistent, "lang/fr/config.json")));
        Assert.Equal("Conseils", LanguageManager.Instance.GetLanguageValue(PanelEnum.CommonTips, "10"));
        Assert.Equal("0.9", LanguageManager.Instance.GetLanguageConfig(PanelEnum.UpgradePanel, "33")["scale"]);
    }

    [Fact]
    public void ForcedUpdateIsDownloadedSavedAndHandedToTheInstaller()
    {
        Start(Settings("forced-update"));
        ReplyDownloadUrl("Zenretec_127.1.exe");
        // A forced update ends with a quit request after the saved file goes to OpenURL. The
        // version request is never made.
        RunUntil(() => PlayerLoop.quitRequested);
        string saved = Path.Combine(persistent, "Zenretec_127.1.exe");
        Assert.Equal(File.ReadAllBytes(Path.Combine(Files, "client/app/Zenretec_127.1.exe")), File.ReadAllBytes(saved));
        Assert.True(Logged("Application.OpenURL file://" + saved));
        Assert.False(Served("Server.getVersion"));
    }

    [Fact]
    public void ForcedUpdateOfAMissingFileReportsTheErrorBeforeAnyLoginAndOffersARetry()
    {
        Start(Settings("forced-update"));
        ReplyDownloadUrl("missing.exe");
        RunUntil(() => UIManager.hasInstance && UIManager.Instance.ActiveSelfPanel("CommonTips"));
        // A request with uid 0 shows the error came before any login, and the tip's button then
        // reads Retry.
        Assert.True(Served("\"uid\":0,"));
        Assert.Equal("Retry", UIManager.Instance.GetObject<Text>(PanelEnum.CommonTips, "Txt_Ok").text);
    }

    [Fact]
    public void ResourceUpdateThenNoUpdateOnTheNextStartThenAChangedFileIsDownloadedAgain()
    {
        // Uses the default case with the version update enabled. The first start downloads the
        // listed assets.
        Start(null, null, false);
        RunUntil(AtLogin);
        Assert.True(Served("AppDownload.assets res/notice.txt;sounds/dig_success.mp3;sounds/into_bag.mp3;sounds/StoryBoard/bgm/fun-guitar-and-ukulele-full.mp3;sounds/bike_start.mp3;sounds/bike_idle.mp3;sounds/bike_run.mp3;sounds/Water/water_join_01.mp3;sounds/Water/water_out_01.mp3"));

        lock (served) served.Clear();
        // The second start finds nothing to update and fetches no config or resource.
        Start(null, null, false);
        RunUntil(AtLogin);
        Assert.Equal((int)VersionUpdateMode.NoUpdate, VersionManager.updateMode);
        Assert.Equal((int)ResUpdateMode.NoUpdate, VersionManager.resUpdateMode);
        Assert.False(Served("GET /client/WCR_126/ResourceConfig") || Served("GET /client/res/") || Served("AppDownload.assets"));

        Start(null, CopyFiles(client =>
        {
            File.WriteAllText(Path.Combine(client, "res/notice.txt"), "A new notice.");
            string config = Path.Combine(client, "WCR_126/ResourceConfig_win_stable.json");
            JObject resources = JObject.Parse(File.ReadAllText(config));
            resources["resourceInfoList"][0]["md5"] = GameServer.Md5Hex(System.Text.Encoding.UTF8.GetBytes("A new notice."));
            // "A new notice." is 13 bytes, and its md5 is written to match, so the third start
            // downloads only the changed notice.
            resources["resourceInfoList"][0]["size"] = 13;
            File.WriteAllText(config, resources.ToString());
        }));
        RunUntil(AtLogin);
        Assert.Equal("A new notice.", File.ReadAllText(Path.Combine(persistent, "res/notice.txt")));
    }

    [Fact]
    public void NewerVersionIsOfferedAndItsClientDownloadGoesOnFromAPartialFile()
    {
        JObject config = JObject.Parse(File.ReadAllText(Path.Combine(Files, "client/WCR_127/ClientConfig_win_stable.json")));
        byte[] client = File.ReadAllBytes(Path.Combine(Files, "client/app/Zenretec_127.1.exe"));
        Directory.CreateDirectory(Path.Combine(persistent, "app"));
        // Places the first 30 bytes under the name given by the config's md5, so the download
        // resumes with a Range of bytes=30- and gets a 206 reply.
        File.WriteAllBytes(Path.Combine(persistent, "app", (string)config["md5"]), client.Take(30).ToArray());

        Start(Settings("newer-version"), null, false);
        RunUntil(() => UIManager.hasInstance && UIManager.Instance.GetPlaneGameObject("UpgradePanel") != null && Upgrade.UpgradeAskUpdateVersion.gameObject.activeInHierarchy);
        Assert.Equal((int)VersionUpdateMode.NoMustUpdate, VersionManager.updateMode);
        UIManager.Instance.GetObject<Button>(PanelEnum.UpgradePanel, "Btn_Update").onClick.Invoke();
        RunUntil(() => PlayerLoop.quitRequested);

        Assert.True(Served("GET /client/app/Zenretec_127.1.exe bytes=30-: 206"));
        Assert.Equal(client, File.ReadAllBytes(Path.Combine(persistent, "app/Zenretec_127.1.exe")));
        Assert.True(Logged("Application.OpenURL file://" + Path.Combine(persistent, "app/Zenretec_127.1.exe")));
    }

    [Fact]
    public void BelowTheMinimumTheClientMustUpdateAndAWrongMd5FailsTheUpdate()
    {
        string files = CopyFiles(client =>
        {
            string config = Path.Combine(client, "WCR_127/ClientConfig_win_stable.json");
            // Replaces the config's expected md5, so the downloaded client fails the check and is
            // never handed to OpenURL.
            File.WriteAllText(config, File.ReadAllText(config).Replace("d9effb3e28a763e6db4027b5da368631", "00000000000000000000000000000000"));
        });
        Start(Settings("below-minimum"), files, false);
        RunUntil(() => Logged("MD5 different"));
        Assert.Equal((int)VersionUpdateMode.MustUpdate, VersionManager.updateMode);
        Assert.Equal(UpgradeScript.UpdateStep.Failed, Upgrade.updateStep);
        Assert.False(Logged("Application.OpenURL"));
    }

    [Fact]
    public void EmptyVersionReplyOpensTheRetryPopupWhichAsksAgain()
    {
        Start(Settings("empty-version"));
        RunUntil(() => UIManager.hasInstance && UIManager.Instance.ActiveSelfPanel("ErrorPopPlane"));
        // Exactly one version request comes before the retry and a second one after OK. Login is
        // still not reached.
        Assert.Equal(1, server.ReceivedSnapshot().Count(r => r == "Server.getVersion"));
        UIManager.Instance.GetObject<Button>(PanelEnum.ErrorPopPlane, "Btn_Ok").onClick.Invoke();
        RunUntil(() => server.ReceivedSnapshot().Count(r => r == "Server.getVersion") == 2);
        Assert.False(AtLogin());
    }

    [Fact]
    public void EmptyServerListReplyBeforeAnyLoginShowsTheNetworkErrorTip()
    {
        Start(null);
        // The empty server list reply is set right after Start, and the client then shows the
        // network error tip.
        lock (server.ApiReplies) server.ApiReplies["Server.getServerList"] = "";
        RunUntil(() => UIManager.hasInstance && UIManager.Instance.ActiveSelfPanel("CommonTips"));
    }
}
