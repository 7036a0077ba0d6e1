/*
 * Keeps one player's movement in sync with the other players in a CTF room over UDP. Start reads
 * the room's user list to build one route packet per user and this player's server address, then
 * connects a UDPDemo child. Each FixedUpdate then sends queued move packets, queues unacknowledged
 * ones for a resend, drops packets whose resend is used up, passes received moves to
 * CTFPlayerManager in counter order, and repeats route packets until the server echoes them back.
 * Move packets are held back while any route packet is still unacknowledged. In train mode Start
 * returns early, so no connection is made.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using FenreLin.Event;

public class CTFUDPManager : SingletonBehaviour<CTFUDPManager>
{
    #region Field    
    /// <summary>
    /// A "host:port" string taken from this user's room entry, or a built-in fallback when empty;
    /// InitServerInfo splits it at the last colon into udpIp and udpPort.
    /// </summary>
    private string serverInfo;
    private string udpIp = "203.0.113.10";
    private int udpPort;
    private int userId;
    private int roomId;
    private UDPDemo udp;
    private GameTag gameId = GameTag.CTF_GAME;
    public int pingUdpValue;
    /// <summary>
    /// Stamped on each outgoing move packet and incremented before use, so the first packet carries
    /// counter 1.
    /// </summary>
    private ushort currentSendCounter;

    /// <summary>
    /// Sent move packets waiting for an ACK, keyed by counter. An entry leaves on a matching ACK or
    /// once its resendCount reaches RESENDCOUNT.
    /// </summary>
    private Dictionary<ushort, DataPackage> msgCacheDic = new Dictionary<ushort, DataPackage>();
    /// <summary>
    /// For each sending user id, the received move batches keyed by counter, plus currentIndex, the
    /// counter that DisPatchUserMoveData expects to release next.
    /// </summary>
    private Dictionary<int, UdpMoveData> userMoveDataDic = new Dictionary<int, UdpMoveData>();
    /// <summary>
    /// Incremented before it is compared with SENDINTERVAL and reset to 0 on a match, so a packet
    /// goes out every 2nd tick; starting at 1 makes the first tick send.
    /// </summary>
    private int sendGapCounter = 1;
    const int SENDINTERVAL = 2;
    /// <summary>
    /// Once more than this many batches are buffered for one user, dispatch stops waiting for the
    /// missing counter and jumps ahead.
    /// </summary>
    const int PACKETPILECOUNT = 5;
    /// <summary>
    /// Outgoing queue. New packets are added at the end and resends at or near the front, so
    /// resends go out before fresh data.
    /// </summary>
    private LinkedList<KeyValuePair<ushort, DataPackage>> msgSendList = new LinkedList<KeyValuePair<ushort, DataPackage>>();
    /// <summary>
    /// Seconds after sendTime before a cached packet is queued again. InitServerInfo sets it to
    /// measured delay times scale: 40 ms gives 0.04 * 3 = 0.12 s, and any delay under 10 ms gives
    /// 0.03 s.
    /// </summary>
    private float RESENDTIMEGAP = 0.11f;
    const int SENDROUTEINTERVEL = 20;
    /// <summary>
    /// Route packets keyed 1..N by room user position; each one is removed when the server echoes
    /// an UploadRoute with that counter.
    /// </summary>
    private Dictionary<ushort, DataPackage> routeCacheDic = new Dictionary<ushort, DataPackage>();
    private int rootCounter;
    /// <summary>
    /// One flag and start time shared by all users. The timer starts when a user's expected counter
    /// is missing while other batches wait, and after CHECKDROPTIME seconds the gap is skipped.
    /// </summary>
    private bool isCheckDrop;
    private float checkDropStartTime;
    const float CHECKDROPTIME = 0.12f;
    /// <summary>
    /// Each cached packet is resent at most once and is then dropped from the cache, acknowledged
    /// or not.
    /// </summary>
    const float RESENDCOUNT = 1;
    private float scale = 3f;
    /// <summary>
    /// Set when the server reports GameOver; it ends the game-over send loop.
    /// </summary>
    private bool IsGameOver = false;
    #endregion

    #region Message
    void Awake()
    {
        // Packets that arrive on the None channel are routed by their own state field in
        // OnReceiveNone.
        CTFUdpDataEventDispatcher.Instance.AddEventListener((short)DataPackageState.MoveData, this, OnReceiveUdpMsg);
        CTFUdpDataEventDispatcher.Instance.AddEventListener((short)DataPackageState.ACK, this, OnReceiveAck);
        CTFUdpDataEventDispatcher.Instance.AddEventListener((short)DataPackageState.UploadRoute, this, OnReceiveRoute);
        CTFUdpDataEventDispatcher.Instance.AddEventListener((short)DataPackageState.GameOver, this, OnReceiveGameOver);
        CTFUdpDataEventDispatcher.Instance.AddEventListener((short)DataPackageState.None, this, OnReceiveNone);
    }

    void Start()
    {
        if (CTFGameManager.Instance.isTrainMode)
            return;
        // InitRouteInfo must run first because it fills serverInfo from the room data; otherwise
        // InitServerInfo falls back to the built-in address.
        InitRouteInfo();
        InitServerInfo();
        OnConnectedToServer();
    }

    void FixedUpdate()
    {
        // SendMoveMsgData runs first, so resends queued by CheckResendMsg go out on a later tick.
        SendMoveMsgData();
        CheckResendMsg();
        // A resent packet reaches resendCount 1 in CheckResendMsg and is removed here in the same
        // tick. SendMoveMsgData adds it back when it is sent, and the next tick removes it again,
        // so a packet is sent at most twice.
        RemoveResendMsg();
        DisPatchUserMoveData();
        SendRouteData();
    }

    void OnGUI()
    {
        // Shown only in developer builds: ip:port__ping__connection state.
        if (VersionData.VersionInfo.type == BuildMachine.DeveloperVersion)
        {
            GUI.Label(new Rect(Screen.width - 300, Screen.height - 40, 300, 30), udpIp + ":" + udpPort + "__" + pingUdpValue + "__" + (udp == null ? "UnCreated" : udp.state.ToString()));
        }
    }

    protected override void OnDestroy()
    {
        // Listeners are removed first so that no handler runs against the collections cleared
        // below.
        CTFUdpDataEventDispatcher.Instance.RemoveAllEventListener(this);

        StopAllCoroutines();
        udp = null;
        if (msgSendList != null) { msgSendList.Clear(); }

        if (msgCacheDic != null) { msgCacheDic.Clear(); }

        if (routeCacheDic != null) { routeCacheDic.Clear(); }

        if (userMoveDataDic != null) { userMoveDataDic.Clear(); }

        base.OnDestroy();
    }
    #endregion

    #region Receive Data Msg
    private void OnReceiveNone(EventMessage info)
    {
        if (info.CheckData() == false)
        {
            return;
        }
        DataPackage target = (DataPackage)info.Data;

        // Ack2 and Reconnect are ignored here, and MoveData is not handled on this channel.
        switch (target.state)
        {
            case DataPackageState.Ack2:
            case DataPackageState.Reconnect://transfer data from udp
                break;
            case DataPackageState.ACK:
                OnReceiveAck(info);
                break;
            case DataPackageState.UploadRoute:
                OnReceiveRoute(info);
                break;
            case DataPackageState.GameOver:
                OnReceiveGameOver(info);
                break;
        }
    }

    /// <summary>
    /// Body layout, matching SendMoveData: int user id, a uint8 batch count, then that many blobs,
    /// each read as floats until empty.
    /// </summary>
    private void OnReceiveUdpMsg(EventMessage info)
    {
        if (info.CheckData() == false)
        {
            return;
        }
        DataPackage target = (DataPackage)info.Data;

        try
        {
            int userId = target.body.ReadInt();
            byte dataCount = target.body.ReadUint8();
            List<float[]> dataList = new List<float[]>();
            for (int i = 0; i < dataCount; i++)
            {
                DynamicDataStream childStream = new DynamicDataStream();
                childStream.Data = target.body.ReadBlob();
                List<float> dataEntity = new List<float>();
                while (childStream.Length > 0)
                {
                    dataEntity.Add(childStream.ReadFloat());
                }
                dataList.Add(dataEntity.ToArray());
            }
            // The ACK is sent before the duplicate check, so a repeated packet is still
            // acknowledged. If parsing throws first, no ACK is sent and the sender resends once.
            SendACKData(userId, target.counter);
            if (userMoveDataDic.ContainsKey(userId))
            {
                if (userMoveDataDic[userId].dataDic != null && !userMoveDataDic[userId].dataDic.ContainsKey(target.counter))
                {
                    // Counters below currentIndex were already released or skipped, so late
                    // arrivals are discarded.
                    if (userMoveDataDic[userId].currentIndex <= target.counter && !userMoveDataDic[userId].dataDic.ContainsKey(target.counter))
                    {
                        userMoveDataDic[userId].dataDic.Add(target.counter, dataList);
                    }
                }
            }
            else
            {
                // The first packet seen from a user sets currentIndex to its counter, so dispatch
                // starts from wherever that user's stream begins.
                UdpMoveData entity = new UdpMoveData();
                entity.dataDic.Add(target.counter, dataList);
                entity.currentIndex = target.counter;
                userMoveDataDic.Add(userId, entity);
            }
        }
        catch
        {
            // On failure, logs the raw body as comma-separated byte values with its state and
            // length.
            string d = "";
            if (target.body == null)
            {
                d = "body is null";
            }
            else
            {
                byte[] arr = target.body.Getbuffer();
                for (int i = 0; i < arr.Length; i++)
                {
                    d += arr[i] + ",";
                }
            }
            Debug.LogError(string.Format("data:{0}.\n state:{1},length:{2}", d, target.state, target.Length));
        }
    }

    private void OnReceiveAck(EventMessage info)
    {
        if (info.CheckData() == false)
        {
            return;
        }
        DataPackage target = (DataPackage)info.Data;

        try
        {
            // Only ACKs carrying this player's id clear msgCacheDic.
            if (target.userId == UserManager.current.ID)
            {
                ushort counter = target.counter;
                if (msgCacheDic.ContainsKey(counter))
                {
                    msgCacheDic.Remove(counter);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("[CTFUDPManager.OnReceiveRoute]:" + e);
        }
    }

    private void OnReceiveRoute(EventMessage info)
    {
        if (info.CheckData() == false)
        {
            return;
        }
        DataPackage target = (DataPackage)info.Data;

        try
        {
            ushort counter = target.counter;
            // Removing the last route entry lets SendMoveMsgData and SendRouteData start and stop
            // respectively.
            if (routeCacheDic.ContainsKey(counter))
            {
                routeCacheDic.Remove(counter);
            }
        }
        catch (Exception e)
        {
            Debug.Log("[CTFUDPManager.OnReceiveRoute]:" + e);
        }
    }

    private void OnReceiveGameOver(EventMessage info)
    {
        if (info.CheckData() == false)
        {
            return;
        }

        IsGameOver = true;
        Debug.Log("UDP Receive GameOver!");
    }
    #endregion

    #region Main
    private void InitServerInfo()
    {
        PingUdpMgr.Instance.ClearPingUdp();
        if (string.IsNullOrEmpty(serverInfo))
        {
            serverInfo = "203.0.113.10:6670";
        }
        Debug.Log("Udp server:" + serverInfo);

        // Splitting at the last colon turns "host:6670" into udpIp "host" and udpPort 6670.
        int lastIndex = serverInfo.LastIndexOf(":");
        udpIp = serverInfo.Substring(0, lastIndex);
        udpPort = int.Parse(serverInfo.Substring(lastIndex + 1, serverInfo.Length - (lastIndex + 1)));
        roomId = CTFUIManager.Instance.roomData.room_id;
        userId = UserManager.current.ID;

        // Reports the chosen UDP server and its delay in milliseconds to the backend as JSON.
        UdpProtocol.SendUDPResultToServer data = new UdpProtocol.SendUDPResultToServer();
        data.user_id = UserManager.current.ID;
        data.udp_list.Add(new UdpProtocol.UDPResult() { gameType = "CTFGame", tcp_host = ServerManager.Instance.SocketIP.host, udp_host = serverInfo, delay = FastUdpServer.Instance.FastServer == null ? 0 : FastUdpServer.Instance.FastServer.delay });
        // The resend gap is derived from the measured server delay only when one exists; otherwise
        // the 0.11 s default stays.
        if (FastUdpServer.Instance.FastServer != null)
        {
            if (FastUdpServer.Instance.FastServer.delay < 10)
            {
                RESENDTIMEGAP = 0.01f * scale;
            }
            else
            {
                RESENDTIMEGAP = FastUdpServer.Instance.FastServer.delay / 1000.0f * scale;
            }
        }
        PhpManager.main.SendUdpResultToServer(Json.SerializerJson(data));
    }

    private void InitRouteInfo()
    {
        if (CTFUIManager.Instance != null && CTFUIManager.Instance.roomData != null)
        {
            // One UploadRoute packet per room user, stamped with that user's id and carrying that
            // user's udp_server string; counters start at 1.
            for (ushort i = 0; i < CTFUIManager.Instance.roomData.user_info.Count; i++)
            {
                DataPackage target = PackBaseInfo(CTFUIManager.Instance.roomData.user_info[i].user_id, DataPackageState.UploadRoute);
                target.body.WriteString(CTFUIManager.Instance.roomData.user_info[i].udp_server);
                target.counter = (ushort)(i + 1);
                routeCacheDic.Add((ushort)(i + 1), target);

                if (CTFUIManager.Instance.roomData.user_info[i].user_id == UserManager.current.ID)
                {
                    serverInfo = CTFUIManager.Instance.roomData.user_info[i].udp_server;
                }
            }
        }
    }

    private void OnConnectedToServer()
    {
        AddUDPDemo();
        // Callbacks are attached before Connect so that state and delay reports from the
        // connection are caught.
        udp.isLog = false;
        udp.onDelayEvent = OnDelayEvent;
        udp.onCallBack = OnCallback;
        udp.Connect(gameId, udpIp, udpPort);
    }

    private void AddUDPDemo()
    {
        // Created once, as a child object named "Udp", and reused afterwards.
        if (udp == null)
        {
            GameObject child = new GameObject("Udp");
            child.transform.SetParent(transform);
            udp = child.AddComponent<UDPDemo>();
        }
    }

    /// <summary>
    /// Stamps the cached userId, which InitServerInfo sets, so packets built before that carry its
    /// default.
    /// </summary>
    private DataPackage PackBaseInfo(short protocolCode, DataPackageState state = DataPackageState.ReliableData)
    {
        DataPackage target = new DataPackage(protocolCode);
        target.state = state;
        target.gameId = (byte)gameId;
        target.userId = userId;
        return target;
    }

    /// <summary>
    /// Stamps the given id rather than this player's, so it serves route packets and ACKs addressed
    /// to another user.
    /// </summary>
    private DataPackage PackBaseInfo(int id, DataPackageState state)
    {
        DataPackage target = new DataPackage();
        target.state = state;
        target.gameId = (byte)gameId;
        target.userId = id;
        return target;
    }

    private void OnCallback(UDPSate obj)
    {
        switch (obj)
        {
            case UDPSate.UnConnect:
                break;
            case UDPSate.StartConnecting:
                // The heartbeat starts as soon as connecting begins, using the cached room and
                // user ids.
                udp.StartHearBeat(gameId, roomId, userId);
                break;
            case UDPSate.Connected:
                break;
            case UDPSate.Close:
                break;
        }
    }

    private void OnDelayEvent(int obj)
    {
        pingUdpValue = obj;
    }

    private void SendRouteData()
    {
        // Stops once every route packet is acknowledged or the connection cannot sync yet.
        if (routeCacheDic == null || routeCacheDic.Count == 0 || udp == null || udp.canSyncData == false)
            return;

        rootCounter++;
        if (rootCounter >= SENDROUTEINTERVEL)
        {
            foreach (var item in routeCacheDic)
            {
                // Route packets go out as raw bytes every SENDROUTEINTERVEL ticks, all of them at
                // once.
                udp.Send(item.Value.getBytes);
                Debug.Log("send udp route:" + item.Value.counter);
            }

            rootCounter = 0;
        }
    }

    private void SendACKData(int userId, ushort counter)
    {
        DataPackage target = PackBaseInfo(userId, DataPackageState.ACK);
        target.counter = counter;
        // ACKs are sent directly and never cached, so they are not resent.
        udp.IncrSendData(target);
    }

    /// <summary>
    /// Queues one move packet; it is sent later by SendMoveMsgData. The batch count is written as
    /// one byte, so a list of more than 255 arrays cannot round-trip.
    /// </summary>
    public void SendMoveData(List<float[]> moveData)
    {
        DataPackage target = PackBaseInfo(ProtocolCode.MoveData, DataPackageState.Unreliable);
        target.body.WriteInt(UserManager.current.ID);
        target.body.WriteUint8((byte)moveData.Count);
        for (int i = 0; i < moveData.Count; i++)
        {
            DynamicDataStream child = new DynamicDataStream();
            for (int j = 0; j < moveData[i].Length; j++)
            {
                child.WriteFloat(moveData[i][j]);
            }
            target.body.WriteBlob(child.Getbuffer());
        }

        if (currentSendCounter > UInt16.MaxValue)
        {
            currentSendCounter = 0;
        }

        currentSendCounter++;
        target.counter = currentSendCounter;
        msgSendList.AddLast(new KeyValuePair<ushort, DataPackage>(currentSendCounter, target));
    }

    public void SendGameOverToUdpServer()
    {
        if (udp != null && !IsGameOver)
        {
            // Restarting the coroutine by name keeps only one send loop running.
            StopCoroutine("SendGameOverToUDPServerCoroutine");
            StartCoroutine("SendGameOverToUDPServerCoroutine");
        }
    }

    private IEnumerator SendGameOverToUDPServerCoroutine()
    {
        while (udp != null && !IsGameOver)
        {
            DynamicDataStream target = new DynamicDataStream();
            // A hand-built header: int 10, state byte, game id, room id, user id. It is sent every
            // 0.5 s until GameOver arrives or udp is cleared.
            target.WriteInt(10);
            target.WriteUint8((byte)DataPackageState.GameOver);
            target.WriteUint8((byte)gameId);
            target.WriteInt(roomId);
            target.WriteInt(userId);

            udp.Send(target.Getbuffer());
            Debug.Log("SendGameOverToUdpServer!!!!");

            yield return new WaitForSeconds(0.5f);
        }
    }

    private void SendMoveMsgData()
    {
        // Move data waits until every route packet is acknowledged.
        if (udp == null || udp.canSyncData == false || routeCacheDic.Count > 0)
            return;

        sendGapCounter++;
        if (sendGapCounter == SENDINTERVAL)
        {
            sendGapCounter = 0;
            if (msgSendList == null)
                return;
            if (msgSendList.Count > 0)
            {
                // Sends at most one packet per sending tick. The head is stamped with sendTime
                // after sending and cached under its counter, overwriting any entry already there,
                // so the resend timer starts from this send.
                udp.IncrSendData(msgSendList.First.Value.Value);
                msgSendList.First.Value.Value.sendTime = Time.realtimeSinceStartup;

                if (!msgCacheDic.ContainsKey(msgSendList.First.Value.Key))
                {
                    msgCacheDic.Add(msgSendList.First.Value.Key, msgSendList.First.Value.Value);
                }
                else
                {
                    msgCacheDic[msgSendList.First.Value.Key] = msgSendList.First.Value.Value;
                }
                msgSendList.RemoveFirst();
            }
        }
    }

    private void CheckResendMsg()
    {
        if (msgCacheDic.Count == 0)
            return;

        float nowTime = Time.realtimeSinceStartup;
        int index = 1;
        // The first overdue packet goes to the front and later ones go just after the head.
        // Overdue A, B, C therefore queue as A, C, B ahead of fresh data.
        foreach (var item in msgCacheDic)
        {
            if (nowTime - item.Value.sendTime > RESENDTIMEGAP && item.Value.resendCount < RESENDCOUNT)
            {
                item.Value.resendCount++;
                if (index == 1)
                {
                    msgSendList.AddFirst(new KeyValuePair<ushort, DataPackage>(item.Key, item.Value));
                }
                else
                {
                    msgSendList.AddAfter(msgSendList.First, new KeyValuePair<ushort, DataPackage>(item.Key, item.Value));
                }
                index++;
            }
        }
    }

    private void RemoveResendMsg()
    {
        if (msgCacheDic.Count == 0)
            return;

        // Keys are collected first because removing from a Dictionary during foreach would throw.
        List<ushort> temp = new List<ushort>();
        foreach (var item in msgCacheDic)
        {
            if (item.Value.resendCount >= RESENDCOUNT)
            {
                temp.Add(item.Key);
            }
        }

        foreach (var item in temp)
        {
            msgCacheDic.Remove(item);
        }
    }

    /// <summary>
    /// 分发接收过来的数据
    /// </summary>
    private void DisPatchUserMoveData()
    {
        // Releases at most one batch per user per tick. If the expected counter is buffered, that
        // batch is released and currentIndex advances, wrapping from 65535 to 1.
        foreach (var item in userMoveDataDic)
        {
            if (item.Value != null && item.Value.dataDic != null)
            {
                if (item.Value.dataDic.ContainsKey(item.Value.currentIndex))
                {
                    CTFPlayerManager.Instance.SomeoneMove(item.Key, item.Value.dataDic[item.Value.currentIndex]);
                    item.Value.dataDic.Remove(item.Value.currentIndex);
                    if (item.Value.currentIndex < UInt16.MaxValue)
                    {
                        item.Value.currentIndex++;
                    }
                    else
                    {
                        item.Value.currentIndex = 1;
                    }

                    isCheckDrop = false;
                }
                else
                {
                    // Example: currentIndex 7 with {9, 10} buffered. 7 is missing, so the timer
                    // starts. After 0.12 s (or at once if more than 5 are buffered), 9 is released
                    // and currentIndex becomes 10, and a late 8 is then rejected in
                    // OnReceiveUdpMsg.
                    if (item.Value.dataDic.Count > 0)
                    {
                        if (isCheckDrop == false)
                        {
                            isCheckDrop = true;
                            checkDropStartTime = Time.realtimeSinceStartup;
                        }
                        if (item.Value.dataDic.Count > PACKETPILECOUNT || (Time.realtimeSinceStartup - checkDropStartTime) > (CHECKDROPTIME))
                        {
                            // A linear scan finds the smallest buffered counter to resume from.
                            ushort minCounter = UInt16.MaxValue;
                            foreach (var mItem in item.Value.dataDic.Keys)
                            {
                                if (mItem < minCounter)
                                {
                                    minCounter = mItem;
                                }
                            }

                            item.Value.currentIndex = minCounter;
                            CTFPlayerManager.Instance.SomeoneMove(item.Key, item.Value.dataDic[item.Value.currentIndex]);
                            item.Value.dataDic.Remove(item.Value.currentIndex);
                            if (item.Value.currentIndex < UInt16.MaxValue)
                            {
                                item.Value.currentIndex++;
                            }
                            else
                            {
                                item.Value.currentIndex = 1;
                            }

                            isCheckDrop = false;
                        }
                    }
                }
            }
        }
    }
    #endregion
}
