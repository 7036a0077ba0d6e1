using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginFixture : SocketFixture
{
    public LoginFixture() : base(false)
    {
    }
}

/// <summary>Two socket servers in the web API's server list (the fixture's and a second stand-in), on a program started again to read it.</summary>
public class TwoServersFixture : LoginFixture, IDisposable
{
    public readonly GameServer second = new GameServer(0, 0, FindFiles()) { Output = null };

    public TwoServersFixture()
    {
        second.Start();
        lock (server.ApiReplies)
        {
            server.ApiReplies["Server.getServerList"] = new JObject
            {
                ["http"] = new JArray("127.0.0.1:" + server.HttpPort),
                ["socket"] = new JArray("127.0.0.1:" + server.SocketPort + ":0:First", "127.0.0.1:" + second.SocketPort + ":0:Second"),
            }.ToString();
        }
        // The player loop is reset and the first scene loaded again, because the server list is
        // read at start; the constructor waits for the socket connection within a limit of 60.
        PlayerLoop.Reset();
        Player.LoadFirstScene(settings);
        RunUntil(() => SocketConnection.Instance.IsServerConnected, 60);
    }

    /// <summary>
    /// The class names IDisposable again, so the interface maps to this method and not the hidden
    /// base one; it disposes the base fixture first and then stops the second server.
    /// </summary>
    public new void Dispose()
    {
        base.Dispose();
        second.Stop();
    }
}

/// <summary>The server chooser of the login screen, with two socket servers.</summary>
public class ServerChoiceTests : IClassFixture<TwoServersFixture>
{
    readonly TwoServersFixture app;

    public ServerChoiceTests(TwoServersFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void TheChosenServerGetsTheLoginAndTheReconnect()
    {
        LoginTests.Click("LoginPlane.Txt_ChooseServer");
        LoginTests.Click("ServerPanel.Server_1");
        // The chosen server is found from the port the client now uses, so the test holds
        // whichever server Server_1 stands for.
        GameServer chosen = ServerHostManager.instance.IP.port == app.second.SocketPort ? app.second : app.server;
        UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, "Input_Name").text = "dave";
        UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, "Input_Password").text = "pw";
        LoginTests.Click("LoginPlane.Btn_login");
        app.RunUntil(() => SocketManager.Instance.IsSocketLogined, 20);
        // Dropping the chosen server's connections must make the client log in to it a second
        // time. The other server must never have received a login.
        chosen.DropAll();
        app.RunUntil(() => chosen.ReceivedSnapshot().Count(r => r.Contains("\"cmd\":\"User.login\"")) == 2, 20);
        Assert.DoesNotContain((chosen == app.server ? app.second : app.server).ReceivedSnapshot(), r => r.Contains("\"cmd\":\"User.login\""));
    }
}

/// <summary>The login screen and the screens around it, on a program that no user has logged in on yet.</summary>
public class LoginTests : IClassFixture<LoginFixture>
{
    readonly LoginFixture app;

    public LoginTests(LoginFixture app)
    {
        this.app = app;
    }

    public static void Click(string path)
    {
        UIManager.Instance.GetGameObject(path).GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void NewNameLogsInOnTheSocketAndTheNextStartLogsInWithoutTheForm()
    {
        UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, "Input_Name").text = "carol";
        UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, "Input_Password").text = "pw";
        Click("LoginPlane.Btn_login");
        app.RunUntil(() => SocketManager.Instance.IsSocketLogined, 20);
        // The id is kept, then the program is restarted with no current user; the start must log
        // in by itself as the same id.
        int id = UserManager.current.ID;
        Assert.True(app.ServerGot("\"cmd\":\"User.login\"", "\"id\":" + id));
        Assert.Equal("carol", UserManager.GetCurrentUser().Login_Name);

        PlayerLoop.Reset();
        UserManager.current = null;
        Player.LoadFirstScene(app.settings);
        app.RunUntil(() => SocketManager.HasInstance && SocketManager.Instance.IsSocketLogined, 60);
        Assert.Equal(id, UserManager.current.ID);
    }

    [Fact]
    public void ChoosingAServerSetsTheSocketServerAndShowsIt()
    {
        Click("LoginPlane.Txt_ChooseServer");
        Click("ServerPanel.Server_0");
        // Waits for the server panel to close before checking the chosen port and its label.
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("ServerPanel") == null, 20);
        Assert.Equal(app.server.SocketPort, ServerHostManager.instance.IP.port);
        Assert.StartsWith("Local(", UIManager.Instance.GetObject<Text>(PanelEnum.LoginPlane, "Txt_ChooseServer").text);
    }

    [Fact]
    public void ErrorPopupsLoginButtonLogsOutToANewLoginScreen()
    {
        // The current login panel is kept so a new one can be told apart from it after the logout.
        GameObject form = UIManager.Instance.GetPlaneGameObject("LoginPlane");
        ErrorPopupManager.Instance.ShowNetworkErrorTips();
        Assert.True(ErrorPopupManager.IsShow);
        Click("ErrorPopPlane.Btn_login");
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("LoginPlane") != null && UIManager.Instance.GetPlaneGameObject("LoginPlane") != form, 20);
        Assert.Null(UserManager.current);
        Assert.Null(UIManager.Instance.GetPlaneGameObject("ErrorPopPlane"));
        Assert.Equal(ZenretecCreate.Module.Login, ZenretecCreate.main.CurrentModule);
    }
}
