using System.Linq;
using FenreLin.Event;
using UnityEngine.UI;
using Xunit;

/// <summary>The game socket jobs, on one logged-in program (SocketFixture).</summary>
public class GameSocketTests : IClassFixture<SocketFixture>
{
    /// <summary>
    /// xUnit builds the fixture once for the class and passes the same instance to every test's
    /// constructor.
    /// </summary>
    readonly SocketFixture app;

    public GameSocketTests(SocketFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void StartRunsThroughLuaVersionCheckAndResourceUpdateToTheLogin()
    {
        // The start-up must already have reached the login logic, so the version check and
        // resource update are finished before any test runs.
        Assert.Equal(StartUpLogic.Login, GameManager.Instance.mLogic);
        Assert.True(System.IO.File.Exists(ResourceManager.GetResourceWritePath() + "res/notice.txt"));
        // The resource config on disk must hash to the res_md5 in the server's version reply, so
        // the file written is the one the server announced.
        Assert.Equal(ResourceManager.GetMD5HashFromFile(ResourceManager.GetResourceWritePath() + VersionManager.Instance.ResourceConfigName),
            VersionManager.Instance.serverVersion.cur.version_config.res_md5);
        Assert.Equal("Tips", LanguageManager.Instance.GetLanguageValue(PanelEnum.CommonTips, "10"));

        // The update's progress panel, hidden for the login; its label from the language table.
        var upgrade = UIManager.Instance.GetPlaneGameObject("UpgradePanel").GetComponent<UpgradeScript>();
        Assert.Equal(UpgradeScript.UpdateStep.Complete, upgrade.updateStep);
        Assert.False(upgrade.gameObject.activeSelf);
        Assert.Equal("Updating the game files...", upgrade.UpgradeDownloadFiles.GetComponent<Text>().text);
    }

    [Fact]
    public void TheStartReadsTheAvatarColoursAndTheFlagsAndDownloadsTheSounds()
    {
        // Colours are looked up by skin key and then by index within that skin.
        Assert.Equal("#F1C27D", Configuration.AvatarColorList["ZenretecSkin_1"]["1"]);
        Assert.Equal("Flags/us", NationalityManager.Instance.FindNationality("us"));
        Assert.True(System.IO.File.Exists(ResourceManager.GetResourceWritePath() + SoundURLConfig.Instance.POSITIVE));
        Assert.True(System.IO.File.Exists(ResourceManager.GetResourceWritePath() + SoundURLConfig.Instance.INTO_BAG));
    }

    [Fact]
    public void ChoosesTheServerAndLogsInWithTheSavedUser()
    {
        Assert.Equal(app.server.SocketPort, ServerHostManager.instance.IP.port);
        Assert.True(app.ServerGot("\"cmd\":\"User.login\""));
        Assert.True(app.ServerGot("\"id\":" + SocketFixture.UserId));
        Assert.Equal(SocketFixture.UserId, UserManager.current.ID);
        // Seconds since the Unix epoch in UTC; the game's server time must lie within five seconds
        // of it, so a now of 1000 accepts 995 to 1005.
        double unixNow = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        Assert.InRange(TimeTool.GetLocalServerTime(), unixNow - 5, unixNow + 5);
        Assert.Contains("Server.getServerList", app.server.ReceivedSnapshot());
    }

    [Fact]
    public void ReceivedMessageReachesItsCallbackOnTheMainLoopAndIsAcknowledged()
    {
        // The test thread's id, compared at the end with the thread the callback ran on.
        int mainThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
        int calledOn = -1;
        SocketManager.Instance.RegisterMsgCallBack(WcUserLevel.userUpdateExp, msg =>
        {
            calledOn = System.Threading.Thread.CurrentThread.ManagedThreadId;
            return true;
        });
        // One command with a registered callback and one with none, each carrying its own _c
        // counter.
        app.server.SendToAll("{\"cmd\":\"WcUserLevel.userUpdateExp\",\"_c\":3}");
        app.server.SendToAll("{\"cmd\":\"WcUserLevel.noSuchCmd\",\"_c\":4}");

        // Each message must be answered with a d.r carrying its own _c, so the unknown command is
        // acknowledged too; the callback must also have run, all within a limit of 10.
        app.RunUntil(() => calledOn != -1 && app.ServerGot("\"cmd\":\"d.r\"", "\"_c\":4") && app.ServerGot("\"cmd\":\"d.r\"", "\"_c\":3"), 10);
        Assert.Equal(mainThread, calledOn);
    }

    [Fact]
    public void UnacknowledgedMessageIsSentAgainAfterAReconnect()
    {
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcUserPos.move1);
        // A first message sent with acknowledgements on makes sendAckNumber non-negative before
        // acks are turned off.
        app.RunUntil(() => SocketManager.Instance.sendAckNumber >= 0, 10);
        // With AckMessages off, getPos reaches the server but gets no acknowledgement back.
        app.server.AckMessages = false;
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcUserPos.getPos);
        app.RunUntil(() => app.ServerGot("WcUserPos.getPos"), 10);
        // Turned back on before the drop, so that the resend and later tests are acknowledged.
        app.server.AckMessages = true;

        // Dropping every connection takes the client out of the logged-in state. After it
        // reconnects, the log must hold getPos twice: the first send and the resend.
        app.server.DropAll();
        app.RunUntil(() => !SocketManager.Instance.IsSocketLogined, 10);
        app.RunUntil(() => app.server.ReceivedSnapshot().Count(r => r.Contains("WcUserPos.getPos")) == 2, 20);
    }

    [Fact]
    public void HeartbeatAndPingReachTheServer()
    {
        var heartBeat = ZenretecCreate.main.GetComponent<SocketHeartBeat>();
        // The heartbeat count before the change, since the log still holds those from earlier
        // tests.
        int heartbeats = app.server.ReceivedSnapshot().Count(r => r == "<heartbeat>");
        // Zero intervals let the next frames send a heartbeat and a ping at once.
        heartBeat.heatBeatInterval = 0;
        SocketPing.IsOpenPing = true;
        SocketPing.Instance.pingInterval = 0;
        SocketPing.Instance.pingTimeout = 1;
        app.RunUntil(() => app.server.ReceivedSnapshot().Count(r => r == "<heartbeat>") > heartbeats && app.ServerGot("Server.ping1"), 10);
        // The normal intervals are restored so later tests are not flooded with heartbeats and
        // pings.
        heartBeat.heatBeatInterval = 30;
        SocketPing.Instance.pingInterval = 10;
        SocketPing.Instance.pingTimeout = 40;
        SocketPing.IsOpenPing = false;
        app.RunUntil(() => SocketPing.Instance.PingCount > 0, 20);
    }

    [Fact]
    public void WrongTeacherCodeShowsItsError()
    {
        var popup = UIManager.Instance.LoadPlane(PanelEnum.PopupAddTeacher, LayerEnum.CentreLayer, false).GetComponent<PopupAddTeacher>();
        popup.Open("p1");
        // AskBtnOk is clicked before the code is typed into InputCode, and EnterBtnOk then sends
        // it.
        UIManager.Instance.GetObject<Button>(PanelEnum.PopupAddTeacher, "AskBtnOk").onClick.Invoke();
        UIManager.Instance.GetObject<CustomUI.CustomInputField>(PanelEnum.PopupAddTeacher, "InputCode").text = "ABC";
        UIManager.Instance.GetObject<Button>(PanelEnum.PopupAddTeacher, "EnterBtnOk").onClick.Invoke();
        app.RunUntil(() => app.ServerGot("WcUserTeam.getTeacherByTeamCode", "\"team_code\":\"ABC\""), 20);
        // The server answers with code 300, and the popup must show the text for that code.
        app.server.SendToAll("{\"cmd\":\"WcUserTeam.getTeacherByTeamCode\",\"code\":300}");
        Text error = UIManager.Instance.GetObject<Text>(PanelEnum.PopupAddTeacher, "Txt_ErrorCode");
        app.RunUntil(() => error.text != "", 20);
        Assert.Equal("No class has this code.", error.text);
    }

    [Fact]
    public void ClosingTheSettingsSendsThemAndKeepsTheScrollBar()
    {
        var settings = UIManager.Instance.LoadPlane(PanelEnum.SettingPlane, LayerEnum.CentreLayer, false).GetComponent<SettingPlane>();
        Setting.newSettingData.music_vlume = 40;
        // Waits until the panel has filled in Txt_ServerConnectUrl before the scroll bar is set
        // and the panel is closed.
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.SettingPlane, "Txt_ServerConnectUrl").text != "", 20);
        UIManager.Instance.GetObject<Scrollbar>(PanelEnum.SettingPlane, "Scrollbar").value = 0.25f;
        UIManager.Instance.GetObject<Button>(PanelEnum.SettingPlane, "Btn_Close").onClick.Invoke();
        // The update must carry the volume set above and the logged-in user's id.
        app.RunUntil(() => app.ServerGot("WcGameSetting.updateWcGameSetting", "\"music_vlume\":40", "\"user_id\":" + SocketFixture.UserId), 20);
        float saved;
        // The scroll position is kept as a DataPool window record under "scrollbarValue" for this
        // panel.
        Assert.True(DataPool.GetWindowsRecord(out saved, "scrollbarValue", PanelEnum.SettingPlane));
        Assert.Equal(0.25f, saved);
    }
}
