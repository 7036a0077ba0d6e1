/*
 * Unity component that owns one ClientBase, picked by the serialized type field, and drives it
 * from an on-screen button. Init creates the client lazily on the first Connect and wires its
 * status and message callbacks to this component. The latest status is copied into a serialized
 * field, and a Disconnected status closes and drops the client, so the next Connect builds a fresh
 * one. Each received payload is logged and answered with HEART_BEAT while the socket is connected.
 */
using UnityEngine;
using System;
using System.Text;
using System.Net;

public class NetClient : MonoBehaviour
{
    /// A的代理连接，三个类型的客户端 task1 {AsyncTcp,IOCPClient,WebSocket} 对应支持3种类型的。
    private ClientBase client;

    [SerializeField] private SocketStatus mSocketStatus;
    public static ClientBase Create(NetWorkType type)
    {
        // Any other NetWorkType value returns null.
        switch (type)
        {
            case NetWorkType.AsyncTcp:
                return new TcpClientV1();
            case NetWorkType.WebSocket:
                return new TcpClientV2();
            case NetWorkType.IOCPClient:
                return new TcpClientV3();
        }

        return null;
    }

    private void Init()
    {
        // Runs only when no client exists, so callbacks are attached once per client instance.
        if (client == null)
        {
            client = Create(type);
            client.OnUpdateConnStatus += UpdateConnStatus;
            client.OnReceiveMessage += OnReceive;
        }
    }

    public SocketStatus ConnectStatus
    {
        get { return mSocketStatus; }
        private set { mSocketStatus = value; }
    }

    public void UpdateConnStatus(SocketStatus status, string arg2, Exception arg3)
    {
        ConnectStatus = status;
        switch (ConnectStatus)
        {
            case SocketStatus.Disconnected:
                // Closing reports Disconnected again, but ClientBase ignores an unchanged status,
                // so this handler is not re-entered.
                client.Close("");
                client = null;
                break;
            case SocketStatus.Connecting:
            case SocketStatus.Connected:
            case SocketStatus.ConnectFail:
            case SocketStatus.ConnectError:
                break;
            default:
                break;
        }
    }

    public void Connect(IP_Port ipAndPort)
    {
        Init();
        // IPAddress.Parse needs a literal address; a host name makes it throw FormatException.
        IPEndPoint ipEndpoint = new IPEndPoint(IPAddress.Parse(ipAndPort.host), ipAndPort.port);
        if (client != null)
            client.Connect(ipEndpoint);
    }

    public void Send(byte[] data)
    {
        if (client != null)
            client.Send(data);
    }

    /// <summary>
    /// 假定名字为:wss的服务器是一个回环测试(loop back)。
    /// 所谓的:回环测试，就是只要收到消息,马上发送一个非空消息,维持在线状态。
    /// </summary>
    public static byte[] HEART_BEAT = new byte[] {1};

    void OnReceive(byte[] obj)
    {
        Debug.LogError(Encoding.UTF8.GetString(obj));
        if (client != null && client.IsSocketConnected())
        {
            //用户给回应 
            client.Send(HEART_BEAT);
        }
    }

    public void Close()
    {
        if (client != null)
        {
            client.Close("");
        }
    }

    public void Connect(string address)
    {
        Init();
        if (client != null)
            client.Connect(address);
    }

    public void Connect(IPEndPoint ipEndpoint, bool useConnectTimeOut = false)
    {
        Init();
        if (client != null)
            client.Connect(ipEndpoint, useConnectTimeOut);
    }

    public void Close(string msg = "")
    {
        client.Close("");
        client = null;
    }

    private void OnDestroy()
    {
        Close();
    }

    [SerializeField] private IP_Port ip;
    public NetWorkType type;

    private void OnGUI()
    {
        // Only Connected and Disconnected show a button; other states such as Connecting show
        // none.
        if (mSocketStatus == SocketStatus.Connected)
        {
            if (GUILayout.Button("DisConnect"))
            {
                Close();
            }
        }
        else if (mSocketStatus == SocketStatus.Disconnected)
        {
            if (GUILayout.Button("Connect"))
            {
                // These two types connect through the serialized IP_Port, and the others use the
                // address string.
                if (type == NetWorkType.AsyncTcp || type == NetWorkType.IOCPClient)
                {
                    Connect(ip);
                }
                else
                {
                    Connect(address);
                }
            }
        }
    }

    public string address = "wss://socket.example/wsg";
}
