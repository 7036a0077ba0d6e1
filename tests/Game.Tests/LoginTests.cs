using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginFixture : SocketFixture
{
    public LoginFixture() : base(false)
    {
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

    static void Click(string path)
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
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("ServerPanel") == null, 20);
        Assert.Equal(app.server.SocketPort, ServerHostManager.instance.IP.port);
        Assert.StartsWith("Local(", UIManager.Instance.GetObject<Text>(PanelEnum.LoginPlane, "Txt_ChooseServer").text);
    }

    [Fact]
    public void ErrorPopupsLoginButtonLogsOutToANewLoginScreen()
    {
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
