using System;
using FenreLin.Event;
using SocktProtocol.User;
using UnityEngine;

/// <summary>
/// Drives the game socket: once the login scene starts it connects SocketManager to the server
/// that ServerHostManager chose (choosing one first if none is), and again to the one the user
/// chooses, answers the server's User.connect with the user's login, marks the socket logged in on
/// the reply, and connects again (to the server of its last Connect) after a drop.
/// </summary>
public class SocketConnection : MonoBehaviour
{
    public const string CONNECT_MESSAGE = "User.connect";
    public const string LOGIN_MESSAGE = "User.login";

    public static SocketConnection Instance { get; private set; }

    /// <summary>While false the socket is not connected again after a drop.</summary>
    public bool IsSocketEnable { get; set; }

    /// <summary>The server's User.connect has come on this connection: a login may be sent.</summary>
    public bool IsServerConnected { get; private set; }

    public float reconnectInterval = 3f;

    private IP_Port server;

    public bool IsConnected
    {
        get { return SocketManager.Instance != null && SocketManager.Instance.ConnectStatus == SocketStatus.Connected; }
    }

    public bool HasNetwork
    {
        get { return NetworkStatus.GetStatus() == NetworkStatus.State.connect; }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SocketManager.Instance.OnConnection += OnConnection;
        SocketManager.Instance.RegisterMsgCallBack<Cmd>(CONNECT_MESSAGE, OnServerConnect);
        SocketManager.Instance.RegisterMsgCallBack<LoginCB>(LOGIN_MESSAGE, OnLogin);
        EventDispatcher.Instance.AddEventListener(CommonEventType.SWITCH_SCENE_START, this, OnSwitchScene);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveAllEventListener(this);
        if (SocketManager.HasInstance != null)
        {
            SocketManager.Instance.OnConnection -= OnConnection;
        }
    }

    void OnSwitchScene(EventMessage info)
    {
        if (info.CheckData() && (string)info.Data == ZenretecCreate.Module.Login.ToString() && !IsConnected)
        {
            if (ServerHostManager.instance.IP != null)
            {
                Connect(ServerHostManager.instance.IP);
            }
            else
            {
                ServerHostManager.instance.GetServerHostAndInit(() => Connect(ServerHostManager.instance.IP));
            }
        }
    }

    /// <summary>Tells the listener every status change of the game socket.</summary>
    public void addConnectionEvent(OnConnectionEvent listener)
    {
        SocketManager.Instance.OnConnection += listener;
    }

    public void removeConnectionEvent(OnConnectionEvent listener)
    {
        if (SocketManager.HasInstance != null)
        {
            SocketManager.Instance.OnConnection -= listener;
        }
    }

    public void Connect(IP_Port ip)
    {
        if (ip == null)
        {
            Debug.LogWarning("[SocketConnection.Connect] no socket server");
            return;
        }
        Debug.Log("[SocketConnection.Connect] " + ip);
        server = ip;
        IsSocketEnable = true;
        if (IsConnected)
        {
            // The reconnect after the close goes to the new server.
            SocketManager.Instance.CloseSocket("[SocketConnection.Connect] " + ip, true);
            return;
        }
        SocketManager.Instance.ConnectSocket(ip);
    }

    bool OnServerConnect(MsgObject msg)
    {
        IsServerConnected = true;
        return Login();
    }

    /// <summary>
    /// Logs the current user in on the connected socket, else the saved one on the web API first
    /// (which gives its id and the clock, then comes back here); false when there is none.
    /// </summary>
    public bool Login()
    {
        if (UserManager.current == null)
        {
            USER saved = UserManager.GetCurrentUser();
            if (saved == null)
            {
                Debug.LogWarning("[SocketConnection] connected, but no user has logged in");
                return false;
            }
            LoginControl.Login(saved.Login_Name, saved.password);
            return true;
        }
        Login login = new Login { cmd = LOGIN_MESSAGE, id = UserManager.current.ID };
        SocketManager.Instance.SendNetworkMessageIgnoreLongin(login, false);
        return true;
    }

    bool OnLogin(MsgObject msg)
    {
        LoginCB reply = msg.ReadObject<LoginCB>(true);
        Debug.Log("[SocketConnection] logged in, online: " + (reply.online == null ? 0 : reply.online.Length));
        SocketManager.Instance.IsSocketLogined = true;
        EventDispatcher.Instance.DispatchEvent(CommonEventType.SOCKET_LOGIN_SUCCESSFUL, reply);
        return true;
    }

    void OnConnection(SocketStatus status, string msg, Exception ex)
    {
        if (status == SocketStatus.Disconnected || status == SocketStatus.ConnectFail || status == SocketStatus.ConnectError)
        {
            SocketManager.Instance.IsSocketLogined = false;
            IsServerConnected = false;
            if (IsSocketEnable && server != null)
            {
                Debug.Log("[SocketConnection] " + status + ", connecting again in " + reconnectInterval + "s");
                CancelInvoke("Reconnect");
                Invoke("Reconnect", reconnectInterval);
            }
        }
    }

    void Reconnect()
    {
        if (IsSocketEnable && !IsConnected)
        {
            SocketManager.Instance.ConnectSocket(server);
        }
    }
}
