/*
 * Sends a periodic heartbeat from Unity's per-frame Update: it measures real time since the last
 * send and, once that passes the interval while the connection reports being connected with
 * network, resets the start time and asks the socket manager to send.
 */
using UnityEngine;

public class SocketHeartBeat : MonoBehaviour
{
    [SerializeField]
    private bool
         heartBeatEnable = true;

    public bool
        HeartBeatEnable
    {
        get
        {
            return heartBeatEnable;
        }
        set
        {
            heartBeatEnable = value;
        }
    }

    [SerializeField]
    private float
        startTime;        // 记录上一次 秒 计量开始值

    [SerializeField]
    private float
        heartBeatTimer;     // 距离上次发送心跳已经过去的时间

    public float
        heatBeatInterval = 30.0f;    // 发送心跳暂定为 30秒 发送一次；

    public bool showLog;

    void Start()
    {
        // 页面启动时记录当前时间
        startTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        // While disabled, startTime stays where it was, so re-enabling after a long pause can send
        // on the very next frame.
        if (!HeartBeatEnable)
        {
            return;
        }
        // 秒数计时
        heartBeatTimer = Time.realtimeSinceStartup - startTime;
        // Example: interval 30 and startTime 100 give a timer of 30.5 at 130.5, so it sends; while
        // disconnected, it sends on the first frame back.
        if (heartBeatTimer > heatBeatInterval
            && SocketConnection.Instance.IsConnected
            && SocketConnection.Instance.HasNetwork)
        {
            //Send
            startTime = Time.realtimeSinceStartup;
            SendHeartBeat();
        }
    }

    private void SendHeartBeat()
    {
        SocketManager.Instance.SendHeartBeat();
    }

    public void Log(string msg)
    {
        if (showLog)
        {
            Debug.Log(msg);
        }
    }
}
