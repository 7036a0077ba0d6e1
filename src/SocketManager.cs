/*
 * Runs the game's message channel over a TCP or WebSocket client. Outgoing Cmd objects get a
 * rising sequence number _c and wait in sendMsgList until a background thread or Update writes
 * them. Numbered messages also stay in waitAckList until the server's "d.r" acknowledgement covers
 * them. Incoming bytes are decrypted when needed, parsed on the thread pool, acknowledged if they
 * ask for it, and handed back to the main thread through receiveMsgList. Update then passes each
 * one to the callback registered for its cmd string. sendMsgList and msgCallbackMap are shared
 * across threads and locked on themselves. A socket login success replays unacknowledged messages,
 * and a logout resets all counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using FenreLin.Event;

using Debug = UnityEngine.Debug;
using System.Threading;
using System.Net.Sockets;
using System.Net;
using MessagePack.Resolvers;
using MessagePack.Unity;
using MessagePack;

using System.Text;
using FenreLin;
using System.Reflection;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;


public class SocketManager : MonoBehaviour
{
    private IClient client;

    public SocketStatus mSocketStatus = SocketStatus.Disconnected; //一些状态
    /// <summary>
    /// Gates both send paths: while this is false, queued messages stay in sendMsgList.
    /// </summary>
    [SerializeField]
    private bool isSocketLogined;// Socket登入成功的标识符

    /// <summary>
    /// Set by Initalize from MsgType; when true, received MessagePack payloads whose length is a
    /// multiple of 16 are decrypted.
    /// </summary>
    public bool IsMsgEncrypt = false;//数据是否加密



    //当前 应用的 协议类型
    public NetProtocal currentNetProtocal = NetProtocal.TCP;

    #region Socket 断线恢复
    /// <summary>
    /// Parsed messages waiting for dispatch; only touched on the main thread, since OnReceiveMsg
    /// adds through QueueOnMainThread and Update drains it.
    /// </summary>
    List<MsgObject> receiveMsgList = new List<MsgObject>();

    /// <summary>
    /// Outgoing queue drained front first by either the sender thread or CheckSend;
    /// BeginSendMessage, the thread loop and the login handlers lock on it.
    /// </summary>
    [SerializeField]
    List<MsgObject> sendMsgList = new List<MsgObject>();

    public string serialCode;
    public SerialType MsgType = SerialType.JSON;

    /// <summary>
    /// Keys are "EnumTypeName.Member" from GenerateCmd or raw strings; each key holds one callback,
    /// a later registration replaces the earlier one, and entries remain after dispatch until
    /// unregistered.
    /// </summary>
    public Dictionary<string, SocketMsg> msgCallbackMap = new Dictionary<string, SocketMsg>();//存储 cmd 对应的 回调事件




    /// <summary>
    /// sendNumber is the last sequence number handed out; starting at -1 makes the first
    /// IncreaseSendNumber return 0, and a message left at -1 is not tracked for acknowledgement.
    /// </summary>
    [Header("data record")]
    [SerializeField]
    public int sendNumber = -1; //数据发送序号

    /// <summary>
    /// Highest _c the server has acknowledged with "d.r"; it only rises, and -1 means nothing has
    /// been acknowledged since the last reset.
    /// </summary>
    public int sendAckNumber = -1;//发送过去的数据服务器返回的数值
    public int revAckNumber = -1;//从服务器接受数据进行确认之后的确认数值

    /// <summary>
    /// Sent numbered messages not yet acknowledged, in the order their numbers were taken; they are
    /// replayed after a socket login.
    /// </summary>
    [SerializeField]
    List<MsgObject> waitAckList = new List<MsgObject>();//存收到服务器确认的消息


    //最后一次收到数据的时间
    public float workTime = 0;
    /// <summary>
    /// Both timers accumulate only while socket-logged-in; workTime restarts on each login and
    /// drives the 20-second cutoff in CheckSendAck.
    /// </summary>
    public float totalWorkTime = 0;

    public bool isShowDataRecord = false;
    [Header("")]
    public int BigMessageLength = 1000;
    public bool showBigMsg = false;

    public int IncreaseSendNumber()
    {
        sendNumber++;
        return sendNumber;
    }

    #endregion

    #region SocketManager

    /// <summary>
    /// Set in Awake; HasInstance returns it without searching and can be null, while Instance falls
    /// back to FindObjectOfType.
    /// </summary>
    static SocketManager main;

    /// <summary>
    /// Update writes the send-queue length and frame cost into it, and CheckSend reads its
    /// per-frame limits from it.
    /// </summary>
    public static MessageSetting messageSetting = null;

    public static SocketManager HasInstance
    {
        get { return main; }
    }

    public static SocketManager Instance
    {
        get
        {
            return main ?? (main = GameObject.FindObjectOfType<SocketManager>());
        }
    }




    #endregion

    #region 网络状态变化处理
    Thread mThread;
    /// <summary>
    /// True starts SendMsgByThread in Start; false makes Update call CheckSend on the main thread
    /// instead.
    /// </summary>
    private bool sendByThread = true;
    private int threadSleepTime = 10;
    public event OnConnectionEvent OnConnection;

    public SocketStatus ConnectStatus
    {
        get { return mSocketStatus; }
        private set { mSocketStatus = value; }
    }

    public bool IsSocketLogined
    {
        get
        {
            return isSocketLogined;
        }

        set
        {
            isSocketLogined = value;
        }
    }

    bool abortAllThread;

    [Header("Open log")]
    public bool showLog = false;

 
    void Start()
    {
        if (sendByThread)
        {
            mThread = new Thread(SendMsgByThread);
            mThread.Start();
        }

        ResetSrialCode();
    }

    //状态改变时 处理
    private void UpdateConnStatus(SocketStatus status, string msg = "", Exception ex = null)
    {
        // Client events may arrive on a socket thread, so the state change and OnConnection run on
        // the main thread; a repeated status is logged and ignored, so listeners fire only on real
        // transitions.
        ThreadManager.Instance.QueueOnMainThread(obj =>
        {
            if (ConnectStatus == status)
            {
                Debug.LogWarning("[SocketManager.UpdateConnStatus] It's already in this state:" + status);
                return;
            }
            ConnectStatus = status;

            if (OnConnection != null)
            {
                OnConnection(status, msg, ex);
            }

            if (ex != null)
            {
                Debug.Log("[SocketManager.UpdateConnStatus]  Exception:" + ex);
            }

        }, status);
    }


    public void ConnectSocket(IP_Port ipAndPort)
    {

        // Only the first call creates the client, so currentNetProtocal has to be set before the
        // first connect.
        InitNetClient();

        if (currentNetProtocal == NetProtocal.TCP)
        {
            // IPAddress.Parse needs a literal IP address; a hostname throws FormatException here.
            IPEndPoint localIpport = new IPEndPoint(IPAddress.Parse(ipAndPort.host), ipAndPort.port);

            if (client != null)
            {
                client.Connect(localIpport, true);

            }
        }
        else
        {
            string metaStr = ServerManager.WebSocketMeta(ipAndPort);
            Debug.LogFormat("<color=#ff0000ff>{0}</color>", metaStr);
            if (client != null)
            {
                client.Connect(metaStr);
            }
        }
    }

    public void CloseSocket(string msg = "", bool isAutoReconnect = false)
    {
        // Only a close with isAutoReconnect false switches SocketConnection off.
        if (!isAutoReconnect)
        {
            SocketConnection.Instance.IsSocketEnable = false;
        }

        if (client != null)
        {
            client.Close(msg);
        }

        // Clearing the login flag halts both send paths, so anything still queued waits in
        // sendMsgList for the next login.
        IsSocketLogined = false;
    }
    #endregion


    //==============================================================================================
    #region Send Message

    #region Send Message No Serial

    /// <summary>
    /// 通用功能： 以下方法以此为基础
    /// </summary>
    /// <param name="sendData"></param>
    /// <param name="isIncrease"></param>
    public void SendNetworkMessageIgnoreLongin<T>(T sendData, bool isIncrease = true) where T : Cmd
    {
        // Sends at once through SendMessage, skipping sendMsgList, waitAckList and the login
        // check, so it works before socket login; with isIncrease false no sequence number is
        // taken.
        sendData.SetArea();
        if (isIncrease) sendData = CheckSendCount<T>(sendData);
        SendMessage(new MsgObject(MsgObject.WriteObject(sendData), true));
    }


    /// <summary>
    /// 发送心跳消息
    /// </summary>
    public void SendHeartBeat()
    {
        if (showLog)
        {
            Log("Heart Beat：Time=" + DateTime.Now);
        }

        // The heartbeat is just the integer 1 serialized; OnReceiveMsg treats incoming one-byte
        // packets as heartbeats and drops them.
        var sendData = 1;
        SendMessage(new MsgObject(MsgObject.WriteObject(sendData), true));
    }



    #endregion



    #region Send Message Serial

    public void SendNetworkMessage<T>(T sendData) where T : Cmd
    {
        if (sendData.worker_area == null)
        {
            sendData.SetArea();
        }

        sendData = CheckSendCount<T>(sendData);
        BeginSendMessage(new MsgObject(MsgObject.WriteObject(sendData), true));
    }

    public void SendNetworkMessage<T>(T sendData, object protoCmd) where T : Cmd
    {
        sendData.cmd = GenerateCmd(protoCmd);

        // A null or non-enum protoCmd yields no cmd, so the message is dropped after GenerateCmd
        // logs the error.
        if (string.IsNullOrEmpty(sendData.cmd))
        {
            return;
        }

        SendNetworkMessage<T>(sendData);
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="sendData">发送消息数据</param>
    /// <param name="ProtoCmd">消息类型</param>
    /// <param name="requestCallback">响应消息回调</param>
    public void SendNetworkMessage<T>(T sendData, object ProtoCmd, SocketMessageCallback requestCallback) where T : Cmd
    {
        // Registration and send share the generated cmd, so the reply must carry the same cmd
        // string to reach requestCallback.
        string cmd = RegisterMsgCallBack(ProtoCmd, requestCallback);
        sendData.cmd = cmd;
        SendNetworkMessage<T>(sendData);
    }

    public void SendNetworkMessage(JObject sendData, SocketMessageCallback requestCallback)
    {
        SocketMsg socketMsg = new SocketMsg();
        socketMsg.callback = requestCallback;
        // Registered without msgType, so JSON replies to this cmd are dispatched without typed
        // deserialization.
        lock (msgCallbackMap) { msgCallbackMap[sendData["cmd"].ToString()] = socketMsg; }
        // Always numbered, unlike Cmd messages, whose numbering depends on CanSetCount.
        sendData["_c"] = IncreaseSendNumber();
        BeginSendMessage(new MsgObject(MsgObject.WriteObject(sendData), true));
    }

    T CheckSendCount<T>(T sendData) where T : Cmd
    {
        // Messages for which CanSetCount is false keep their current _c, and BeginSendMessage
        // tracks them only if that value is above -1.
        if (sendData.CanSetCount())
        {
            sendData._c = IncreaseSendNumber();
        }
        return sendData;
    }

    #endregion

    #endregion

    #region 注册与GenerateCmd

    /// <summary>
    /// 注册消息回调
    /// </summary>
    /// <param name="ProtoCmd">消息类型</param>
    /// <param name="requestEvent">响应消息回调</param>
    /// <returns>自动生成的响应消息Cmd</returns>
    public string RegisterMsgCallBack(object ProtoCmd, SocketMessageCallback requestEvent)
    {
        if (ProtoCmd == null)
        {
            Debug.LogError("ProtoCmd not allow null");
            return null;
        }

        if (ProtoCmd.GetType().IsEnum == false)
        {
            Debug.LogError("Please use Protocol enum,or don`t use this function");
            return null;
        }

        string cmd = GenerateCmd(ProtoCmd);
        if (string.IsNullOrEmpty(cmd))
        {
            return null;
        }

        // No msgType is stored, so OnReceiveMsg leaves the payload untyped for this cmd.
        lock (msgCallbackMap) { msgCallbackMap[cmd] = new SocketMsg { callback = requestEvent }; }
        return cmd;
    }

    /// <summary>
    /// 生成Cmd格式 proto类型名.Cmd名
    /// </summary>
    /// <param name="protoCmd"></param>
    /// <returns></returns>
    string GenerateCmd(object protoCmd)
    {
        if (protoCmd == null)
        {
            Debug.LogError("ProtoCmd not allow null");
            return null;
        }

        Type t = protoCmd.GetType();
        if (t.IsEnum == false)
        {
            Debug.LogError("Please use Protocol enum,or don`t use this function");
            return null;
        }

        // Type.ToString gives the full type name, so member Login of enum Net.Proto becomes
        // "Net.Proto.Login"; a nested enum shows '+' between outer and inner type names.
        return t.ToString() + '.' + protoCmd.ToString();
    }

    /// <summary>
    /// 注册消息回调
    /// </summary>
    /// <param name="ProtoCmd">消息类型（响应消息）</param>
    /// <param name="requestEvent">响应消息回调</param>
    /// <returns>自动生成的响应消息Cmd</returns>
    public string RegisterMsgCallBack<T>(object ProtoCmd, SocketMessageCallback requestEvent)
    {
        if (ProtoCmd == null)
        {
            Debug.LogError("ProtoCmd not allow null");
            return null;
        }
        Type t = ProtoCmd.GetType();
        if (t.IsEnum == false)
        {
            Debug.LogError("Please use Protocol enum,or don`t use this function");
            return null;
        }
        // Builds the same key as GenerateCmd, so handlers registered here and sends using the same
        // enum meet in msgCallbackMap.
        var cmd = t.ToString() + '.' + ProtoCmd.ToString();

        // In JSON mode, msgType makes OnReceiveMsg call MsgObject.ReadObject<T>(true) for this cmd
        // before dispatch.
        lock (msgCallbackMap) { msgCallbackMap[cmd] = new SocketMsg { callback = requestEvent, msgType = typeof(T) }; }
        return cmd;
    }

    /// <summary>
    /// 注册消息回调
    /// </summary>
    /// <param name="ProtoCmd">消息类型（需要发送的消息 对应接收到的信息 ）</param>
    /// <param name="requestEvent">响应消息回调</param>
    /// <returns>自动生成的响应消息Cmd</returns>
    public string RegisterMsgCallBack<T>(string ProtoCmd, SocketMessageCallback requestEvent)
    {
        if (string.IsNullOrEmpty(ProtoCmd))
        {
            Debug.LogError("ProtoCmd not allow null");
            return null;
        }

        // The string is used unchanged as the key, so it must exactly match the cmd text the
        // server sends.
        var cmd = ProtoCmd;
        lock (msgCallbackMap) { msgCallbackMap[cmd] = new SocketMsg { callback = requestEvent, msgType = typeof(T) }; }
        return cmd;
    }

    public void UnRegisterMessageHandler(object ProtoCmd)
    {
        Type t = ProtoCmd.GetType();
        if (t.IsEnum == false)
        {
            Debug.LogError("Please use Protocol enum,or don`t use this function");
            return;
        }
        var cmd = t.ToString() + '.' + ProtoCmd.ToString();
        UnRegisterMessageHandler(cmd);
    }

    /// <summary>
    /// 移除 cmd 对应的 回调事件
    /// </summary>
    /// <param name="cmdStr"></param>
    public void UnRegisterMessageHandler(string cmdStr)
    {
        lock (msgCallbackMap)
        {
            if (msgCallbackMap.ContainsKey(cmdStr))
            {
                msgCallbackMap.Remove(cmdStr);
            }
        }
    }

    #endregion

    void Awake()
    {
        // main and messageSetting are assigned here so that Update, which writes to messageSetting
        // every frame, does not find it null.
        main = this;
        messageSetting = new MessageSetting();
        Initalize();

        //登出或切换账号需要重置流量标识 
        EventDispatcher.Instance.AddEventListener(CommonEventType.LOG_OUT, this, OnLogOut);
        EventDispatcher.Instance.AddEventListener(CommonEventType.SOCKET_LOGIN_SUCCESSFUL, this, OnSocketLoginSuccessful);
    }
  
    void OnLogOut(EventMessage info)
    {
        // The reset runs one second after the logout event, through Invoke by method name.
        Invoke("ResetSrialCode", 1);
    }

    /// <summary>
    /// 登入时重置流量验证
    /// </summary>
    void ResetSrialCode()
    {
        // The counters go back to -1, so numbering restarts at 0 and no acknowledgement counts;
        // emptying both queues keeps the previous session's messages from being sent or replayed.
        sendNumber = -1;
        sendAckNumber = -1;
        revAckNumber = -1;
        serialCode = "";
        workTime = 0;
        totalWorkTime = 0;
        waitAckList.Clear();
        lock (sendMsgList)
        {
            sendMsgList.Clear();
        }
    }

    /// <summary>
    /// 当Socket登入成功重新发 没有收到回复的数据
    /// </summary>
    /// <param name="info"></param>
    void OnSocketLoginSuccessful(EventMessage info)
    {
        Debug.LogFormat("<color=#ff0000ff>socket LoginSuccessful:{0},amount:{1}</color>", "Send all messages that have not received a response.", waitAckList.Count);
        // Restarts the 20-second window in CheckSendAck for this login.
        workTime = 0;

        if (waitAckList.Count > 0)
        {
            // The queue is replaced, not appended: queued messages without a sequence number are
            // dropped and each unacknowledged one is queued again in its original order; with an
            // empty waitAckList the queue is left as it is.
            lock (sendMsgList)
            {
                sendMsgList.Clear();
                sendMsgList.AddRange(waitAckList);
            }
        }
    }

    #region 协议序列化 初始化
    void Initalize()
    {
        if (MsgType == SerialType.MessagePack)
        {
            IsMsgEncrypt = true;
        }
        else
        {
            IsMsgEncrypt = false;
        }

        // Sets these resolvers globally as MessagePack's default; they are tried in this order,
        // and the first one that supplies a formatter for a type is used.
        CompositeResolver.RegisterAndSetAsDefault(UnityResolver.Instance, AttributeFormatterResolver.Instance,
            ContractlessStandardResolver.Instance,
            GeneratedResolver.Instance,
            PrimitiveObjectResolver.Instance
            );
    }
    #endregion

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveAllEventListener(this);
        if (client != null)
        {
            // Unsubscribing before CloseSocket means status events raised by the close no longer
            // reach this component.
            client.OnUpdateConnStatus -= UpdateConnStatus;
        }
        if (client != null)
        {
            client.OnReceiveMessage -= OnReceiveMsg;
        }

        CloseSocket("SocketManager: OnDestroy");
        messageSetting = null;
        if (sendMsgList != null)
        {
            sendMsgList.Clear();
        }
        if (receiveMsgList != null)
        {
            receiveMsgList.Clear();
        }

        if (msgCallbackMap != null)
        {
            lock (msgCallbackMap) { msgCallbackMap.Clear(); }
        }
    }
    void Update()
    {
        // Captures the start time so that useTime records, in real seconds, how long this frame's
        // send and receive work took.
        float curTime = Time.realtimeSinceStartup;
        //主线程
        if (!sendByThread)
        {
            CheckSend();
        }

        CheckReceive();
        messageSetting.sendListCount = sendMsgList.Count;

        messageSetting.useTime = Time.realtimeSinceStartup - curTime;
    }

    void OnApplicationQuit()
    {
        if (mThread != null)
        {
            mThread.Abort();
            mThread = null;
        }
        abortAllThread = true;
    }

    public void Log(string msg)
    {
        if (showLog)
        {
            Debug.Log(msg);
        }
    }

    #region 网络信息的接收与发送



    // Send Server
    void InitNetClient()
    {

        if (client != null)
        {
            return;
        }

        if (currentNetProtocal == NetProtocal.TCP)
        {
            client = new TcpClientV1();
        }
        else
        {
            client = new TcpClientV2();
        }

        client.OnUpdateConnStatus += UpdateConnStatus;
        client.OnReceiveMessage += OnReceiveMsg;
    }

    void OnReceiveMsg(byte[] data)
    {


        //长度为1的是心跳包
        if (1 == data.Length)
        {
            return;
        }
        byte[] content = data;

        //数据是否加密
        if (MsgType == SerialType.MessagePack)
        {
            // A 37-byte payload is read as plain JSON and a 48-byte one goes to decryption; plain
            // payloads other than User.connect keep their raw bytes and are parsed as they are
            // below.
            if (content.Length % 16 != 0) //密文的长度 一定是 16 的整数倍
            {
                Cmd plainCmd = JsonUtility.FromJson<Cmd>(Encoding.UTF8.GetString(content));

                if (plainCmd.cmd == "User.connect")//服务器连接成功的信息，其他返回的都是加密的数据
                {
                    Debug.Log("<Socket>:EncodingData  NO Encrypt !!! ==> Recive len:" + content.Length + "cmd=" + plainCmd.cmd);
                    // Only fields declared on Cmd survive this round trip, because JsonUtility
                    // fills just those.
                    content = MsgObject.WriteObject(plainCmd);
                }
            }
            else if (IsMsgEncrypt)//当服务器加密，客户端关闭加密时，数据仍采用加密解密 正常
            {
                content = EncryptUtils.Decrypt(content, EncryptUtils.KEY, EncryptUtils.IV);
                // A failed decryption drops the packet without dispatch.
                if (content == null)
                {
                    if (showLog)
                    {
                        Log("<Socket> EncodingData：Error");
                    }

                    return;
                }

            }
        }

        ///在线程池中处理粘包和拆包
        ThreadManager.Instance.QueueOnThreadPool(new Action<object>((obj1) =>
        {
            MsgObject msg = new MsgObject(content, false);

            //接收到 数据记录次数的包,没必要 处理
            if (msg.GetCmd() == "d.r")
            {
                if (isShowDataRecord)
                {
                    Debug.Log(string.Format("<color=#008000ff>cmd:{0}</color>,_c:{1}", msg.Cmd.cmd, msg.Cmd._c));
                }

                // Keeps the maximum, so acknowledgements that arrive out of order never move it
                // back: acks 3, 5 and then 4 leave it at 5.
                if (sendAckNumber < msg.Cmd._c)
                {
                    sendAckNumber = msg.Cmd._c;
                }
                return;
            }

            //需要确认的数据 回复通讯次数记录
            if (msg.Cmd.CheckCount())
            {
                revAckNumber = msg.Cmd._c;
                //发送通讯次数记录
                var d_r = new Cmd();
                d_r.cmd = "d.r";
                d_r._c = msg.Cmd._c;
                // The acknowledgement skips sendMsgList and the login check, echoing the received
                // _c under cmd "d.r".
                SendToServer(MsgObject.WriteObject(d_r));
            }

            if (MsgType == SerialType.JSON)
            {
                //判断是否有回调 处理 
                Type msgType = null;
                SocketMsg socketMsg;
                lock (msgCallbackMap)
                {
                    // The lock covers only the lookup; msgType is copied out so the reflection
                    // call below runs without holding the lock.
                    if (msgCallbackMap.TryGetValue(msg.GetCmd(), out socketMsg)) msgType = socketMsg.msgType;
                }
                if (msgType != null)
                {
                    // ReadObject is generic over the registered type, so it is bound at runtime by
                    // reflection, and the typed result is stored on msg.obj before dispatch.
                    var readMethod = msg.GetType().GetMethod("ReadObject").MakeGenericMethod(new Type[] { msgType });
                    msg.obj = readMethod.Invoke(msg, new object[] { true });
                }
            }
           
            //在主线程中 记录消息
            ThreadManager.Instance.QueueOnMainThread((obj) =>
            {
                //记录消息到接收列表中
                receiveMsgList.Add(msg);

                if (showBigMsg)
                {
                    var msgStr = msg.ToString();
                    if (msgStr.Length >= BigMessageLength)
                    {
                        Debug.Log("<color=#008000ff>Receive Big Message:</color>---Length:" + msgStr.Length + "--:" + msgStr);
                    }
                }

                if (showLog)
                {
                    Log("<Socket> Functon：\t<color=#008000ff>[Recive]</color>  >> msg=" + Encoding.UTF8.GetString(content));
                }
            }, null);
        }), null);
    }

    void CheckReceive() //Update进行检查
    {
        //接受消息
        while (receiveMsgList.Count > 0)
        {
            // Dispatch runs before removal and in arrival order; MessageDispatch catches handler
            // exceptions, so one failing handler does not stop the loop.
            MessageDispatch(receiveMsgList[0]);
            receiveMsgList.RemoveAt(0);
        }

        //消息检查
        CheckSendAck();
    }

    /// <summary>
    /// 检查 waitAckList ，20秒后 如果没收到回复 清除 waitAckList 
    /// </summary>
    void CheckSendAck()
    {
        if (IsSocketLogined)
        {
            //计算时长
            workTime += Time.deltaTime;
            totalWorkTime += Time.deltaTime;
        }

        // After 20 logged-in seconds with no acknowledgement since the last reset, waitAckList is
        // cleared on every frame, so nothing is replayed on the next login.
        if (workTime > 20 && sendAckNumber < 0) //发送请求 超过20秒 没有响应  清除 waitAckList
        {
            waitAckList.Clear();
            return;
        }

        //通讯确认数  值大于 发出去的数据序号 则认为 这些数据已经处理，清除
        while (waitAckList.Count > 0)
        {
            // Stops at the first entry above sendAckNumber: with entries 4, 5 and 6 and
            // sendAckNumber 5, entries 4 and 5 are removed and 6 stays.
            if (waitAckList[0].Cmd._c <= sendAckNumber)
            {
                waitAckList.RemoveAt(0);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// 消息分发处理
    /// </summary>
    /// <param name="msgObj"></param>
    void MessageDispatch(MsgObject msgObj)
    {
        string serverApi = null;
        try
        {
            if (msgObj == null)
            {
                return;
            }

            serverApi = msgObj.GetCmd();
            if (string.IsNullOrEmpty(serverApi))
            {
                return;
            }

            //处理 Ping消息
            if (serverApi == SocketPing.PING_AREA_MESSAGE)
            {
                // Ping replies go to SocketPing and never reach handlers in msgCallbackMap.
                if (SocketPing.Instance)
                {
                    //统计ping结束时间
                    SocketPing.Instance.OnPingEnd();
                }
                return;
            }

            if (msgCallbackMap.ContainsKey(serverApi))
            {
                SocketMessageCallback networkCallback = msgCallbackMap[serverApi].callback;
                if (networkCallback == null)//为空 报错
                {
                    Debug.Log("<Socket>:The server sends a message that Cmd is not registered (please check that Cmd is registered correctly).   ~~ Cmd=" + serverApi);
                    return;
                }

                // Static handlers have no target object, so they are called without the
                // destroyed-object check below.
                if (networkCallback.Method.IsStatic)//静态
                {
                    networkCallback(msgObj);//回调
                    return;
                }

                /*
                (networkCallback.Target.ToString() == "null")
                 
                 使用 Unity脚本的方 会变为null；
                 非Unity脚本的方式 则 和 c# 性质相同
                */
                if (networkCallback.Target.ToString() == "null")
                {
                    Debug.LogWarning("<Socket>:Objects have been destroyed and messages want to be processed.    ~~ Cmd=" + serverApi);
                }
                else
                {   //(networkCallback(msgObj)) 回调
                    networkCallback(msgObj);
                }
            }
        }
        catch (System.Exception e)
        {
            // Exceptions thrown by handlers land here too, logged with the cmd being dispatched.
            Debug.LogError("<Socket>:Message distribution failed!!   cmd:" + serverApi + ".   " + e);
        }
    }

    void CheckSend()
    {
        if (null == client)
        {
            return;
        }

        if (!client.IsSocketConnected() || !IsSocketLogined)
        {
            return;
        }

        if (sendMsgList.Count == 0)
        {
            return;
        }


        //每帧限制发送条数处理
        if (Time.deltaTime >= messageSetting.maxInterval)
            messageSetting.sendAutoLimit = 1;
        else if (Time.deltaTime >= (messageSetting.maxInterval / 2))
            messageSetting.sendAutoLimit = messageSetting.maxLength / 2;
        else
            messageSetting.sendAutoLimit = messageSetting.maxLength;

        // The per-frame cap falls as frames slow down: with maxInterval 0.05 and maxLength 20, a
        // 0.06 s frame sends 1 message, a 0.03 s frame 10 and a 0.01 s frame 20.
        int count = Mathf.Min(sendMsgList.Count, messageSetting.sendAutoLimit);
        for (int i = 0; i < count; i++)
        {
            // Rechecked for each message, so a disconnect or logout mid-frame leaves the rest
            // queued.
            if (!client.IsSocketConnected() || !IsSocketLogined)
            {
                break;
            }
            SendMessage(sendMsgList[0]);
            sendMsgList.RemoveAt(0);
        }
    }

    void SendMsgByThread()
    {
        while (!abortAllThread)
        {
            // These checks run before taking the lock and are repeated inside it, because the
            // socket or login can drop while sending.
            if (null != client && client.IsSocketConnected() && IsSocketLogined && sendMsgList.Count > 0)
            {
                // Holds the lock for the whole drain, with a 5 ms pause per message, so
                // BeginSendMessage and the login handlers wait until the queue is empty or sending
                // stops.
                lock (sendMsgList)
                {
                    while (sendMsgList.Count > 0)
                    {
                        if (!client.IsSocketConnected())
                        {
                            break;
                        }

                        if (!IsSocketLogined)
                        {
                            break;
                        }
                        SendMessage(sendMsgList[0]);
                        sendMsgList.RemoveAt(0);
                        Thread.Sleep(5);
                    }
                }
            }

            Thread.Sleep(threadSleepTime);
        }
    }

    /// <summary>
    /// 真正发送消息
    /// </summary>
    /// <param name="data"></param>
    void SendToServer(byte[] data)
    {
        if (client != null)
        {
            client.Send(data);
        }
    }

    /// <summary>
    /// 真正发送消息
    /// </summary>
    /// <param name="msgObject"></param>
    void SendMessage(MsgObject msgObject)
    {
        if (showLog)
        {
            Debug.Log(DateTime.Now + "  <color=#ff0000ff>Send:</color>" + msgObject.ToString());
        }

        if (isShowDataRecord)
        {
            Debug.Log(DateTime.Now + "  <color=#ff0000ff>Send:</color>" + msgObject.Cmd._c + "_cmd:" + msgObject.Cmd.cmd);
        }

        SendToServer(msgObject.Data);
    }

    //发送消息的动作
    void BeginSendMessage(MsgObject msgObject)
    {
        // Only numbered messages are kept for acknowledgement and replay; one with _c of -1 is
        // sent once.
        if (msgObject.Cmd._c > -1)
        {
            waitAckList.Add(msgObject);
        }

        lock (sendMsgList)
        {
            sendMsgList.Add(msgObject);

            if (showBigMsg)
            {
                var msgStr = msgObject.ToString();
                if (msgStr.Length >= BigMessageLength)
                {
                    Debug.Log("<color=#ff0000ff>Send Big Message:</color>---Length:" + msgStr.Length + "--:" + msgStr);
                }
            }
        }
    }

    #endregion
}
