/*
 * Measures socket round-trip latency. Every pingInterval seconds, Update sends a "Server.ping1"
 * Cmd straight through SocketManager. The ping ends when SocketManager dispatches the reply to
 * OnPingEnd, or when Update gives up after pingTimeout. The result in milliseconds is broadcast as
 * USEREVENT_NETWORK_PING, and every pingUIInterval seconds the network error popup is shown or
 * hidden from SocketConnection's state. Disabling the component stops all of this, and stable
 * builds disable it in Awake.
 */
using UnityEngine;
using FenreLin;

public class SocketPing : MonoBehaviour
{
    #region Ping 检查服务器 延迟时间

    /// <summary>
    /// 计算Ping的标识符
    /// </summary>
    [SerializeField]
    private bool IsPinging;

    /// <summary>
    /// Starts at 0, so the first ping goes out once the app has run longer than pingInterval.
    /// </summary>
    [SerializeField]
    private float startPingTime;//ping 的钟
    [SerializeField]
    private float endPingTime;
    [SerializeField]
    private float pingTimer;//计时器

    private float startPingUI;//显示的

    public float pingInterval = 10; //每10秒检查一次 

    /// <summary>
    /// On timeout, OnPingEnd sets endPingTime about 40 s after the start, so the reported value
    /// clamps to 9999.
    /// </summary>
    public float pingTimeout = 40; //Ping 超时时间 40

    public float pingUIInterval = 5; ////提示周期5 秒

    [SerializeField]
    private bool pingEnable = true;

    public const string PING_AREA_MESSAGE = "Server.ping1";

    #endregion

    #region instance

    static SocketPing main;
    public static SocketPing Instance
    {
        get { return main ?? (main = FindObjectOfType<SocketPing>()); }
        private set { main = value; }
    }
    #endregion
    public bool showLog;

    /// <summary>
    /// 可以通过停止Update方法 来达到停止Ping的方式，也可通过 PingEnable
    /// </summary>
    void Awake()
    {
        // Assigned before the stable check, because IsOpenPing reaches the component through
        // Instance.
        Instance = this;
        if (VersionData.VersionInfo.type == ClientType.stable)
        {
            IsOpenPing = false;
        }
    }


    void OnDestroy()
    {
        main = null;
    }

    void Update()
    {
        if (!pingEnable) return;

        pingTimer = Time.realtimeSinceStartup - startPingTime;
        if (IsPinging)
        {
            // While waiting, endPingTime follows the clock so PingCount grows live: started at
            // 100.0 s and now 100.25 s gives 250.
            endPingTime = Time.realtimeSinceStartup;
        }

        if (!IsPinging && pingTimer > pingInterval)
        {
            OnPingStart();
            // Returning here skips the popup check on the frame a ping starts or times out.
            return;
        }
        else if (IsPinging && pingTimer > pingTimeout)
        {
            OnPingEnd();
            UnityEngine.Debug.Log("<SocketConnection>: Socket Ping超时！ ping_time=" + pingTimer + " 秒  Time=" + System.DateTime.Now);
            return;
        }

        if ((Time.realtimeSinceStartup - startPingUI) > pingUIInterval)
        {
            if (!SocketConnection.Instance.IsConnected || !SocketConnection.Instance.HasNetwork)
            {
                if (!ErrorPopupManager.IsShow)
                {
                    ErrorPopupManager.Instance.ShowNetworkErrorTips();
                }
            }
            else
            {
                if (ErrorPopupManager.IsShow)
                {
                    ErrorPopupManager.Instance.HideTips();
                }
            }
            ShowPing();
        }
    }

    /// <summary>
    /// 统计ping开始时间，其目的是控制 ping 不会继续发送
    /// </summary>
    public void OnPingStart()
    {
        Log("<Ping> OnPingStart：Time=" + System.DateTime.Now);
        IsPinging = true;
        startPingTime = Time.realtimeSinceStartup;
        SendPing();
    }

    /// <summary>
    /// 收到消息时 统计ping结束时间，当收到ping消息后，ping从发送消息得时间段中获取
    /// </summary>
    public void OnPingEnd()
    {
        Log("Ping End：Time=" + System.DateTime.Now);
        IsPinging = false;
        endPingTime = Time.realtimeSinceStartup;
        ShowPing();
    }

    public float PingCount
    {
        get
        {
            // Converts seconds to milliseconds and clamps to 0–9999, so even a timed-out ping
            // yields a displayable value.
            return Mathf.Clamp((endPingTime - startPingTime) * 1000, 0, 9999);
        }
    }

    /// <summary>
    /// 发送ping
    /// </summary>
    public void SendPing()
    {
        Cmd baseValue = new Cmd(PING_AREA_MESSAGE);
        baseValue.SetArea();
        // With isIncrease false, the ping takes no sequence number and skips the send queue, so it
        // goes out even before socket login.
        SocketManager.Instance.SendNetworkMessageIgnoreLongin(baseValue, false);
    }

    /// <summary>
    /// 显示ping值
    /// </summary>
    void ShowPing()
    {
        // Restarts the popup interval, so the network check in Update waits another
        // pingUIInterval.
        startPingUI = Time.realtimeSinceStartup;
        EventDispatcher.Instance.DispatchEvent(UserEventType.USEREVENT_NETWORK_PING, Mathf.FloorToInt(PingCount));
    }

    public bool PingEnable
    {
        get
        {
            return pingEnable;
        }

        set
        {
            pingEnable = value;
            // Turning pinging on or off both end any ping in progress and broadcast the current
            // value.
            OnPingEnd();
        }
    }

    public void Log(string msg)
    {
        if (showLog)
        {
            Debug.Log(msg);
        }
    }

    public static bool IsOpenPing
    {
        get
        {
            // True only when an instance exists and its Update is running.
            return Instance != null && Instance.enabled;
        }
        set
        {
            if (Instance != null)
                Instance.enabled = value;
        }
    }
}
