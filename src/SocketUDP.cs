/*
 * Runs the race game's UDP link to the server. StartConnect reads "ip&port", opens a connected
 * socket, starts a receive thread and a heartbeat coroutine, and reports the UDP host to the
 * server. The receive thread cuts length-prefixed frames out of datagrams, queues race data under
 * recListLocker, times heartbeat replies and turns sending on when a room notice arrives. Update
 * drains that queue on the main thread into the sync delegates and passes the delay, or a
 * disconnect, to DelayTimer. The thread and the main thread share state, canSyncData and
 * isConnectCount, and these gate SendMsg and the heartbeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using KartingRacing;
using RaceSpace;
using UdpProtocol;
using UnityEngine;

/// <summary>
/// 赛车游戏中的Socket连接
/// </summary>
public class SocketUDP : MonoBehaviour
{
    private static SocketUDP instance = null;

    public byte gameId;
    /// <summary>
    /// THREAD_OK while the link may run. The receive loop, the heartbeat and SendMsg all stop once
    /// it holds any other value.
    /// </summary>
    int state = THREAD_CLOSED;
    const int THREAD_UNDEFINED = 0;
    const int THREAD_OK = 1;
    const int THREAD_STOPPED = 2;
    const int THREAD_CLOSED = 3;

    private static object LOCKOBJ = new object();

    private static object recListLocker = new object();
    List<RaceData> recList = new List<RaceData>();
    List<int> delayList = new List<int>();
    /// <summary>
    /// Heartbeat packet built in Awake: four-byte length 1 followed by state byte 1. The server's
    /// state-1 reply is timed against forDelay.
    /// </summary>
    byte[] heart = new byte[5];


    /// <summary>
    /// False until a room notice (state 2) arrives. Until then SendMsg drops data and the heartbeat
    /// keeps resending the room info.
    /// </summary>
    private bool canSyncData;

    public Action<int, int, RaceSyncInformation> syncRaceDelegate;
    public Action<int, RaceHpInfo> syncRaceBloodDelegate;
    public Action<int, RaceCoinsInfo> syncRaceCoinsDelegate;

    private ThreadParam udpServer;
    
    public static bool hasInstance
    {
        get { return instance != null; }
    }

    public static SocketUDP Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = GameObject.Find("SocketUDP");
                if (go == null)
                {
                    go = new GameObject("SocketUDP");
                }

                instance = go.GetComponent<SocketUDP>();
                if (instance == null)
                {
                    instance = go.AddComponent<SocketUDP>();
                }
            }

            return instance;
        }
    }

    void Awake()
    {
        // Takes over the static instance even if one exists. The lock objects are recreated
        // because OnDestroy sets them to null.
        SocketUDP.instance = this;
        Array.Copy(BitConverter.GetBytes(1), heart, 4);
        Array.Copy(BitConverter.GetBytes((short)1), 0, heart, 4, 1);
        if (LOCKOBJ == null)
        {
            LOCKOBJ = new object();
        }

        if (recListLocker == null)
        {
            recListLocker = new object();
        }
    }
    /// <summary>
    /// 每帧数据与服务端同步
    /// </summary>
    void Update()
    {
        // The count is read outside the lock as a quick check. The list is walked and cleared only
        // under recListLocker, which the receive thread also takes when adding.
        if (recList.Count > 0)
        {   
            lock (recListLocker)
            {
                for (int j = 0; j < recList.Count; j++)
                {
                    // Records are dispatched by their first body byte. Records with no body, or
                    // whose type has no delegate set, are still cleared below and so are lost.
                    if (recList[j] != null)
                    {
                        //服务器发来的数据处于 player 通知状态
                        if (recList[j].body != null && recList[j].body[0] == (byte)GameDataType.RaceSync && this.syncRaceDelegate != null)
                        {
                            RaceSyncInformation info = new RaceSyncInformation();

                            // setData fills the object passed by ref, which here is the same new
                            // instance.
                            info.setData(recList[j].body, ref info);
                            syncRaceDelegate(recList[j].userId, recList[j].counter, info);
                        }
                        else if (recList[j].body != null && recList[j].body[0] == (byte) GameDataType.SyncHP && this.syncRaceBloodDelegate != null)
                        {
                            RaceHpInfo blood = new RaceHpInfo();
                            blood.setData(recList[j].body, ref blood);
                            syncRaceBloodDelegate(recList[j].userId, blood);
                        }
                        else if(recList[j].body != null && recList[j].body[0] == (byte)GameDataType.SyncCoins && this.syncRaceCoinsDelegate != null)
                        {
                            RaceCoinsInfo info = new RaceCoinsInfo();
                            info.setData(recList[j].body, ref info);
                            syncRaceCoinsDelegate(recList[j].userId, info);
                        }
                    }
                }
                recList.Clear();
            }
        }

        // Only the first measured delay is passed on and the rest are dropped, and only while
        // isConnectCount is at most 5. After more than 15 heartbeat ticks without a reply,
        // DisConnect is called on every frame.
        if (DelayTimer.Instance != null && delayList.Count > 0 && DelayTimer.Instance != null && isConnectCount <= 5)
        {
            DelayTimer.Instance.SetDelayTimer(delayList[0]);
            delayList.Clear();
        }
        else if (DelayTimer.Instance != null && isConnectCount > 15)
        {
            DelayTimer.Instance.DisConnect();
        }


    }

    /// <summary>
    /// Owns one connected UdpClient and the thread that reads it. The constructor resolves and
    /// connects, so a failure throws out of StartConnect.
    /// </summary>
    class ThreadParam
    {
        public UdpClient udpClient;
        public Thread thread;

        public string host;
        public int port;

        public ThreadParam(string _host,int _port)
        {
            host = _host;
            port = _port;
            System.Net.IPAddress[] address = Dns.GetHostAddresses(host);
            AddressFamily addressFamily = AddressFamily.InterNetwork;
            // Only the first resolved address is used, and getIPType may replace it and the family
            // before the socket is made.
            string ipStr = address[0].ToString();

            ZenretecTools.getIPType(ipStr, port.ToString(), out ipStr, out addressFamily);

            IPEndPoint ipEndpoint = new IPEndPoint(IPAddress.Parse(ipStr), port);
            udpClient = new UdpClient(addressFamily);
            udpClient.Connect(ipEndpoint);
        }

        public void Send(byte[] data)
        {
            // A missing, stopped or abort-requested thread triggers a full reconnect through the
            // singleton, which clears this object and builds a new one in udpServer. The send
            // below still goes through this object.
            if (thread == null || thread.ThreadState == System.Threading.ThreadState.Stopped ||
                thread.ThreadState == System.Threading.ThreadState.AbortRequested)
            {
                SocketUDP.instance.StartConnect(true);
            }
            try
            {
                // Nothing is sent while NetworkStatus reports disconnect, and send errors are
                // swallowed.
                if (NetworkStatus.GetStatus() != NetworkStatus.State.disconnect)
                {
                    udpClient.Send(data, data.Length);
                }
            }
            catch (Exception)
            {
            }

        }

        public void Clear()
        {
            WDebug.Log("[SocketUDP.Clear] Clear socketudp thread  "+GetStackTraceModelName());
            if (thread != null)
            {
                // The thread reference is kept after the abort, so a later Send finds it ended and
                // reconnects. Nulling the client ends the receive loop.
                thread.Interrupt();
                thread.Abort();
            }
            if (udpClient != null)
            {
                udpClient.Close();
                udpClient = null;
            }
        }

    }

    /// <summary>
    /// One protocol frame. head counts the bytes after the four-byte length itself: 8 header bytes
    /// plus the body.
    /// </summary>
    class RaceData
    {
        public int head;
        public byte[] body;
        public byte state;//0:服务端主动通知 1：客户端请求服务端，服务端反馈 客户端
        public byte gameId;
        public int userId;
        public ushort counter;

        public RaceData()
        {
        }

        public RaceData(byte[] data)
        {
            this.body = data;
            // For example, a 3-byte body gives head 11 and a 15-byte frame.
            head = 8 + this.body.Length;
        }

        public byte[] getBytes
        {
            get
            {
                int pos = 0;
                // Total size is head + 4, that is 12 header bytes plus the body.
                byte[] bytes = new byte[head + 4];

                //[数据总长度4][用户当前状态1][游戏ID1][用户ID4][数据包序列号2]
                Array.Copy(BitConverter.GetBytes(head), bytes, 4);
                pos += 4;
                // BitConverter returns two bytes for these byte fields, and only the first of each
                // is copied.
                Array.Copy(BitConverter.GetBytes(state), 0, bytes, pos, 1);
                pos += 1;
                Array.Copy(BitConverter.GetBytes(this.gameId), 0, bytes, pos, 1);
                pos += 1;
                Array.Copy(BitConverter.GetBytes(this.userId), 0, bytes, pos, 4);
                pos += 4;
                Array.Copy(BitConverter.GetBytes(this.counter), 0, bytes, pos, 2);
                pos += 2;
                Array.Copy(this.body, 0, bytes, pos, this.body.Length);
                return bytes;
            }
        }

        public void getData(byte[] bytes, ref RaceData data)
        {
            int pos = 0;
            data.head = BitConverter.ToInt32(bytes, 0);
            pos += 5; // 包括 head 4 + 1 
            data.state = bytes[4];
            // State-10 frames are parsed only when the length covers the 8 header bytes and fits
            // the buffer. Any other frame keeps just head and state, with body left null.
            if (data.state == 10 && bytes.Length >= 12 && data.head >= 8 && data.head <= bytes.Length - 4)
            {
                //[数据总长度4][游戏ID 1][用户ID 4][数据包序列号 2] 9 
                data.gameId = bytes[pos];
                pos += 1;
                data.userId = BitConverter.ToInt32(bytes, pos);
                pos += 4;
                data.counter = BitConverter.ToUInt16(bytes, pos);
                pos += 2;
                // Body length is head - 8, so head 11 gives a 3-byte body read from offset 12.
                data.body = new byte[data.head - 8];
                Array.Copy(bytes, pos, data.body, 0, data.head - 8);
            }
            else if (data.state == 2 && bytes.Length >= 10) // 房间 通知
            {
                // Room notice: the four bytes after gameId land in userId, which ReceiveThread
                // logs as the room id. No body is set.
                data.gameId = bytes[5];
                data.userId = BitConverter.ToInt32(bytes,pos + 1);
            }
        }
    }
    
    /// <summary>
    /// Builds a call chain such as "Outer()-&gt;Caller()" from the current stack for log lines.
    /// Frame 0 is this method and is skipped.
    /// </summary>
    private static string GetStackTraceModelName()
     {
         //得到调用堆栈
         System.Diagnostics.StackTrace st =new System.Diagnostics.StackTrace();
          //得到调用堆栈的桢(方法的调用为帧)
          System.Diagnostics.StackFrame[] sfs=st.GetFrames();
          //定义我们所需要的类名,方法名
          string strModelName=string.Empty;
          string strMethodName=string.Empty;
          //过滤掉在集合中的方法名
          string strFilterName="ResponseWrite,ResponseWriteError,";
          //循环遍历
          for(int i=1;i<sfs.Length;++i)
          {
              //非用户代码,系统方法及后面的都是系统调用，不是用户代码调用,这里是from MSDN.
              if(System.Diagnostics.StackFrame.OFFSET_UNKNOWN==sfs[i].GetILOffset())
                  break;
               //得到方法名
               strMethodName = sfs[i].GetMethod().Name;
               // A method is skipped when its name occurs anywhere in the filter string, so
               // substrings such as Write or Response match as well.
               if (!strFilterName.Contains(strMethodName))
                   {
                   // Each deeper frame is prepended: frames A then B give "B()->A()->", and the
                   // trailing "->" is trimmed on return.
                   strModelName = strMethodName + "()->" + strModelName;
                   }
          }
        sfs = null;
        strMethodName = null;
        strFilterName = null;
        return strModelName.TrimEnd(new char[]{'-', '>'});
     }

    /// <summary>
    /// Starts or restarts the link. Nothing happens without FastUdpServer.Instance, and a reconnect
    /// first tears down the previous socket and thread.
    /// </summary>
    public void StartConnect(bool reConnect = false)
    {
        if(FastUdpServer.Instance == null)
        {
            return;
        }

        if (reConnect)
        {
            udpServer.Clear();
            udpServer = null;
        }
        
        // Sending stays off until the server confirms the room again with a state-2 notice.
        this.canSyncData = false;
        if (KartingRacing.KartingRoomControl.Instance.ServerId != null)
        {
            // ServerId must look like "host&port". Any other number of parts only logs, and a
            // non-numeric port makes Int32.Parse throw.
            string[] strs = KartingRacing.KartingRoomControl.Instance.ServerId.Split('&'); //ip&port
            if (strs != null && strs.Length == 2)
            {
                udpServer = new ThreadParam(strs[0], Int32.Parse(strs[1]));
                // Must be set before the thread starts, because the receive loop exits at once
                // otherwise.
                state = THREAD_OK;
                udpServer.thread = FenreLin.ThreadProcess.StartSingle(new ParameterizedThreadStart(ReceiveThread), udpServer, System.Threading.ThreadPriority.Highest, true);

                // Reports the TCP and UDP hosts this user is on, with the fast-server delay or 0
                // when there is none.
                SendUDPResultToServer send = new SendUDPResultToServer();
                send.user_id = UserManager.current.ID;
                UDPResult result = new UDPResult();
                result.gameType = "RaceGame";
                result.tcp_host = ServerManager.Instance.SocketIP.host; 
                result.udp_host = KartingRacing.KartingRoomControl.Instance.ServerId;
                result.delay = ((FastUdpServer.Instance.FastServer == null) ? 0 : FastUdpServer.Instance.FastServer.delay);
                send.udp_list.Add(result);




                PhpManager.main.SendUdpResultToServer(Json.SerializerJson<SendUDPResultToServer>(send, false,false,false));
                // Started by name on every connect. It ends by itself once state leaves THREAD_OK.
                StartCoroutine("HeartBeat");
            }
            else
            {
                Debug.Log("[SocketUDP.Start]KartingRoomControl have not ip !");
            }
            WDebug.Log("[SocketUDP.StartConnect]connect strs.Length = " + strs.Length + "    KartingRoomControl.Instance.ServerId = " +
                     KartingRoomControl.Instance.ServerId + "  state = " + state);
        }
        else
        {
            Debug.Log("[SocketUDP.Start] ipEndPoint was null!");
        }
    }

    /// <summary>
    /// Heartbeat ticks since the last state-1 reply. The coroutine increments it and the receive
    /// thread resets it, both under LOCKOBJ.
    /// </summary>
    private int isConnectCount = 0;
    
    private void ReceiveThread(object param)
    {
        ThreadParam udp = param as ThreadParam;
        IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
        // Holds the unused tail of the previous datagram, up to 1024 bytes. myCachefLen is how
        // many of its bytes are valid.
        byte[] myCache = new byte[1024];
        int myCachefLen = 0;
        try
        {
            WDebug.Log("[SocketUDP.ReceiveThread] state:" + state + "    socketData.udpClient:" + (udp.udpClient == null));
            while (state == THREAD_OK && udp.udpClient != null)
            {
                byte[] bytes = udp.udpClient.Receive(ref remote);
                
                byte[] len_bys = new byte[4];
                int bytesLen = bytes.Length;
                // If the leftover plus the new data would overflow 1024 bytes, the leftover is
                // dropped.
                if (myCachefLen + bytesLen > myCache.Length)
                {
                    myCachefLen = 0;
                }
                // The leftover is joined in front of the new datagram in a fresh 1024-byte buffer.
                // From here on bytesLen, not bytes.Length, is the amount of valid data.
                if (myCachefLen > 0)
                {
                    byte[] cache = new byte[1024];
                    Array.Copy(myCache, 0, cache, 0, myCachefLen);
                    Array.Copy(bytes, 0, cache, myCachefLen, bytesLen);
                    bytes = cache;
                    bytesLen += myCachefLen;
                }

                if (bytesLen < 4)
                {
                    continue;
                }

                Array.Copy(bytes, 0, len_bys, 0, 4);
                Int32 len = BitConverter.ToInt32(len_bys, 0);
                // A length of zero or less parses nothing and leaves the cache as it was.
                if (len > 0)
                {
                    if (len <= bytesLen - 4)
                    {
                        // Only the first complete frame of len + 4 bytes is parsed per datagram.
                        // For example, 30 valid bytes with len 14 parse 18 bytes and keep 12 as
                        // leftover.
                        byte[] _bytes = new byte[len + 4];
                        Array.Copy(bytes,0,_bytes,0,len+4);
                        RaceData recvdata = new RaceData();
		                recvdata.getData(_bytes, ref recvdata);
		                if (recvdata.state == 10)
		                {
		                    if (recvdata.body != null && recvdata.body.Length > 0)
		                    {
		                        lock (recListLocker)
		                        {
		                            recList.Add(recvdata);
		                        }
		                    }
		                }
		                else if (recvdata.state == 1)  // first receive UDP.
		                {
		                    // Heartbeat reply: the delay is the time since the last heartbeat
		                    // send, and the missed-tick count is reset.
		                    delayList.Add(TimeTool.TickCount-forDelay);
				            lock (LOCKOBJ)
				            {
				                isConnectCount = 0;
				            }
		                }
		                else if (recvdata.state == 2)
		                {
		                    // Room notice: from now on SendMsg may send, and the heartbeat stops
		                    // resending the room info.
		                    if (!canSyncData)
		                    {
		                        canSyncData = true;
		                    }
		                    WDebug.Log("[SocketUDP.ReceiveThread]room id: " + recvdata.userId + " !");
		                }
		                else if (recvdata.state == 11)  // 大包
		                {
		                    // Batch frame: the body holds repeated [four-byte length][frame]
		                    // entries, and each is parsed and queued whatever its state. Entries
		                    // of 15 and 20 bytes fill 4+15+4+20 = 43 body bytes. A negative or
		                    // overlong length ends the walk.
		                    int pos = 0;
		                    int mm = 0;
		                    while (recvdata.body != null && pos <= recvdata.body.Length - 4)
		                    {
		                        mm += 1;
		                        int _len = BitConverter.ToInt32(recvdata.body, pos); pos += 4;
		                        if (_len < 0 || _len > recvdata.body.Length - pos)
		                        {
		                            break;
		                        }
		                        byte[] _bs = new byte[_len];
		                        Array.Copy(recvdata.body, pos, _bs, 0, _len);
		                        
		                        RaceData _recvdata = new RaceData();
		                        _recvdata.getData(_bs,ref _recvdata);
		                        lock (recListLocker)
		                        {
		                            recList.Add(_recvdata);
		                        }
		                        pos += _len;
		                    }
		                }

		                // Bytes past the first frame become the next leftover.
		                if ( len < bytesLen - 4)
		                {
		                    myCache = new byte[1024];
		                    myCachefLen = bytesLen - len - 4;
		                    if (myCachefLen > myCache.Length)
		                    {
		                        myCachefLen = 0;
		                    }
		                    Array.Copy(bytes,len+4,myCache,0,myCachefLen);
		                }
		                else
		                {
		                    myCache = new byte[1024];
                            myCachefLen = 0;
		                }
                    }
                    else
                    {
                        // The frame is incomplete, so all valid bytes are kept for the next
                        // datagram, or none if they exceed the buffer.
                        myCache = new byte[1024];
                        myCachefLen = bytesLen <= myCache.Length ? bytesLen : 0;
                        Array.Copy(bytes, myCache,myCachefLen);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("receive msg error:" + e.Message);
        }
        
        // Reached on any receive error or once state leaves THREAD_OK. The socket is closed, and
        // THREAD_STOPPED halts SendMsg and the heartbeat.
        udp.Clear();
        state = THREAD_STOPPED;
        WDebug.Log("[SocketUDP.ReceiveThread]Stopping Client. state=" + state); //stop != OK
    }

    private void DealBigPackage(byte[] bytes)
    {
    }


    private ushort sendCounter = 0;
    int forDelay = 0;
    public void SendMsg(int userId, byte[] bytes)
    {
		if (state == THREAD_OK && canSyncData)
        {
            // The counter wraps before the ushort limit: after 65531 it restarts at 1, so frames
            // carry numbers 1 to 65531.
            if (sendCounter > Convert.ToUInt16(UInt16.MaxValue - 5))
            {
                sendCounter = 0;
            }

            sendCounter++;

            RaceData data = new RaceData(bytes);
            data.state = 10;
            data.gameId = gameId;
            data.userId = userId;
            data.counter = sendCounter;
            
            udpServer.Send(data.getBytes);
        }
    }


    /// <summary>
    /// Ticks about once a second while the link is up, and every tick raises isConnectCount. Every
    /// fifth tick sends the heartbeat and stamps forDelay. While the room is unconfirmed it also
    /// waits half a second and resends the room info.
    /// </summary>
    IEnumerator HeartBeat()
    {
        WaitForSeconds wait0 = new WaitForSeconds(0.5f);
        WaitForSeconds wait1 = new WaitForSeconds(1f);
        int counter = 0;
        while (state == THREAD_OK && heart != null)
        {
            // The pre-increment makes the first heartbeat go out on the fifth tick, about four
            // seconds after start.
            if(++counter >= 5 && udpServer != null)
            {
                udpServer.Send(heart);
                forDelay = TimeTool.TickCount;
                if (!this.canSyncData)
                {
                    yield return wait0;
                    SendRoomInfo(gameId, KartingRoomControl.Instance.RoomId, UserManager.current.ID);
                }
                counter = 0;
            }
            lock (LOCKOBJ)
            {
                isConnectCount++;
            }
            yield return wait1;
        }
    }

    // 12 + 2  
    private void SendRoomInfo(int gameId, int roomId, int userId)
    {
        // Room-join packet of 14 bytes: length 10, state 2, one byte of gameId, then room id and
        // user id as four bytes each. This is the same layout RaceData.getData reads for state 2.
        byte[] roomInfo = new byte[14];
        Array.Copy(BitConverter.GetBytes(10), roomInfo, 4);
        roomInfo[4] = 2;
        Array.Copy(BitConverter.GetBytes(gameId), 0, roomInfo, 5, 1);
        Array.Copy(BitConverter.GetBytes(roomId), 0, roomInfo, 6, 4);
        Array.Copy(BitConverter.GetBytes(userId), 0, roomInfo, 10, 4);
        Debug.Log("join room :  game id:" + gameId + "   room id:" + roomId  +"  user id:" + userId + "["+KartingRoomControl.Instance.ServerId+"]");
        if (this.udpServer != null)
        {
            this.udpServer.Send(roomInfo);
        }
    }

    
    /// <summary>
    /// 关闭socket连接
    /// </summary>
    public void CloseUDPConnect()
    {
        //读取线程
        if (udpServer != null)
        {
            udpServer.Clear();
        }

        // udpServer is kept but its socket is closed. The state change ends the heartbeat at its
        // next check and blocks SendMsg.
        state = THREAD_CLOSED;
        WDebug.Log("[SocketUDP.CloseUDPConnect]CloseUDPConnect  state = " + state + "     GetStackTraceModelName: " + GetStackTraceModelName());
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        CloseUDPConnect();
        // The static locks are nulled here, and Awake of a later instance recreates them.
        heart = null;
        LOCKOBJ = null;
        udpServer = null;
        syncRaceDelegate = null;
        recListLocker = null;
        syncRaceCoinsDelegate = null;
        syncRaceBloodDelegate = null;
        if (recList != null)
        {
            recList.Clear();
        }

        if (delayList != null)
        {
            delayList.Clear();
        }
        instance = null;
    }

    public void OnApplicationQuit()
    {
        CloseUDPConnect();
    }
}
