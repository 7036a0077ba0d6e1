using FenreLin.Event;
using FenreLin.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login screen's controller: it opens the plane LoginPlane, and its Btn_login logs the name
/// and password of the input fields in on the web API. The user that the reply describes becomes
/// the current user, is saved for the next start, and logs in on the game socket; once the socket
/// has logged in, the player goes to the 3D world. A click on Txt_ChooseServer opens the server
/// chooser. SwitchRegist(true) shows the register part (Register: the age dial, a name and a
/// password), whose Btn_regist registers through the same web login, which gives a new name its id.
/// </summary>
public class LoginControl : MonoBehaviour
{
    public static LoginControl main;

    public bool isRegist { get; private set; }

    private GameObject plane;

    void Awake()
    {
        main = this;
    }

    void Start()
    {
        plane = UIManager.Instance.LoadPlane(PanelEnum.LoginPlane, LayerEnum.InitCanvas, true);
        UIManager.Instance.AddMEvt(PanelEnum.LoginPlane, "Btn_login", this, UIEventType.mouseClick, OnLogin);
        UIManager.Instance.AddMEvt(PanelEnum.LoginPlane, "Txt_ChooseServer", this, UIEventType.mouseClick, OnChooseServer);
        UIManager.Instance.AddMEvt(PanelEnum.LoginPlane, "Btn_regist", this, UIEventType.mouseClick, OnRegist);
        SwitchRegist(isRegist);
        EventDispatcher.Instance.AddEventListener(CommonEventType.SOCKET_LOGIN_SUCCESSFUL, this, OnSocketLogin);
    }

    /// <summary>Once the socket has logged in, the player goes to the 3D world.</summary>
    void OnSocketLogin(EventMessage info)
    {
        ZenretecCreate.main.GotoTargetModule(ZenretecCreate.Module.Zenretec3D);
    }

    /// <summary>Opens the server chooser.</summary>
    void OnChooseServer(GameObject go)
    {
        PingServerManager.Instance.DispatchEvent(PingServerEvent.OpenCP.ToString(), null);
    }

    /// <summary>The login screen goes with the login scene.</summary>
    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
        EventDispatcher.Instance.RemoveAllEventListener(this);
        Destroy(plane);
    }

    public void SwitchRegist(bool regist)
    {
        isRegist = regist;
        if (plane != null)
        {
            UIManager.Instance.SetActive(PanelEnum.LoginPlane, "Register", regist);
        }
    }

    void OnLogin(GameObject go)
    {
        LoginWithFields("Input_Name", "Input_Password");
    }

    void OnRegist(GameObject go)
    {
        LoginWithFields("Input_RegName", "Input_RegPassword");
    }

    /// <summary>Logs the name and password of these input fields in on the web API.</summary>
    void LoginWithFields(string nameField, string passwordField)
    {
        string loginName = UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, nameField).text;
        string password = UIManager.Instance.GetObject<InputField>(PanelEnum.LoginPlane, passwordField).text;
        Login(loginName, password);
    }

    /// <summary>
    /// Logs the name in on the web API: the reply's user becomes the current one and is saved, its
    /// server_time sets the clock, and it logs in on the connected socket.
    /// </summary>
    public static void Login(string loginName, string password)
    {
        PhpManager.main.Login(loginName, password, text =>
        {
            USER.Data data = Json.DeserializeJson<USER.Data>(text);
            if (data == null || data.id == 0)
            {
                Debug.LogWarning("[LoginControl] login failed: " + text);
                return;
            }
            Debug.Log("[LoginControl] logged in: " + data.login_name + " (" + data.id + ")");
            UserManager.current = new USER(password, data);
            UserManager.SetCurrentUser(UserManager.current);
            TimeTool.SetDeltaTime(data.server_time);
            if (SocketConnection.Instance.IsServerConnected)
            {
                SocketConnection.Instance.Login();
            }
        });
    }
}
