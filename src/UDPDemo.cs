/*
 * Moves packets between a UDP socket and the main thread: a background thread blocks on Receive
 * and pushes each datagram into a concurrent queue, which Update drains every frame. Outgoing data
 * goes out through Send on the caller's thread. The join packet built by StartHearBeat is resent
 * every second until the server's answer sets canSyncData. Connect must come first, or Send drops
 * everything.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// A game's UDP connection to its UDP server. After Connect it joins the game's room
/// (StartHearBeat: [10][JoinRoom][game][room][user]); the server's answer connects it (canSyncData)
/// and from then on a heartbeat ([1][HeartBeat]) goes every second, whose answer gives the delay
/// in ms. The packets received go, on the main thread, to CTFUdpDataEventDispatcher by their state.
/// </summary>
public class UDPDemo : MonoBehaviour
{
    public UDPSate state = UDPSate.UnConnect;
    public bool isLog;
    public bool canSyncData;
    public Action<int> onDelayEvent;
    public Action<UDPSate> onCallBack;

    private UdpClient client;
    private readonly ConcurrentQueue<byte[]> received = new ConcurrentQueue<byte[]>();
    private byte[] join;
    private float beatTime;

    public void Connect(GameTag gameId, string ip, int port)
    {
        client = new UdpClient();
        client.Connect(ip, port);
        // The thread keeps its own reference, so later changes to the field do not change which
        // socket it reads, and it stops once that socket is disposed.
        UdpClient own = client;
        new Thread(() => Receive(own)) { IsBackground = true, Name = "UDPDemo" }.Start();
        SetState(UDPSate.StartConnecting);
    }

    public void StartHearBeat(GameTag gameId, int roomId, int userId)
    {
        DynamicDataStream data = new DynamicDataStream();
        // The leading int equals the byte count that follows: 1 state + 1 game + 4 room + 4 user =
        // 10.
        data.WriteInt(10);
        data.WriteUint8((byte)DataPackageState.JoinRoom);
        data.WriteUint8((byte)gameId);
        data.WriteInt(roomId);
        data.WriteInt(userId);
        join = data.Getbuffer();
        Send(join);
        InvokeRepeating("HeartBeat", 1f, 1f);
    }

    void HeartBeat()
    {
        // Until the server answers the join, the join goes again.
        if (!canSyncData)
        {
            Send(join);
            return;
        }
        // Only the latest send time is kept, and each HeartBeat answer is timed against it.
        beatTime = Time.realtimeSinceStartup;
        // Same layout as the join: the int 1 in little-endian order, then the state byte at offset
        // 4.
        Send(new byte[] { 1, 0, 0, 0, (byte)DataPackageState.HeartBeat });
    }

    public void Send(byte[] data)
    {
        if (client == null)
        {
            return;
        }
        try
        {
            client.Send(data, data.Length);
        }
        catch (SocketException e)
        {
            Debug.LogWarning("[UDPDemo.Send] " + e.Message);
        }
    }

    public void IncrSendData(DataPackage package)
    {
        Send(package.getBytes);
    }

    private void Receive(UdpClient own)
    {
        while (true)
        {
            try
            {
                System.Net.IPEndPoint from = null;
                received.Enqueue(own.Receive(ref from));
            }
            catch (SocketException)
            {
                // The server's port closed for a moment (ICMP): go on.
                if (own.Client == null)
                {
                    // Exits only when the socket is gone; otherwise the loop keeps receiving.
                    return;
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
        }
    }

    void Update()
    {
        byte[] data;
        while (received.TryDequeue(out data))
        {
            // Shorter datagrams have no state byte at offset 4 and are dropped.
            if (data.Length < 5)
            {
                continue;
            }
            DataPackageState kind = (DataPackageState)data[4];
            // Only the first join answer changes the state; join answers after that fall to the
            // else branch and go to DataPackage.Parse.
            if (kind == DataPackageState.JoinRoom && !canSyncData)
            {
                canSyncData = true;
                SetState(UDPSate.Connected);
            }
            else if (kind == DataPackageState.HeartBeat)
            {
                if (onDelayEvent != null)
                {
                    // The seconds since the last beat, times 1000: an answer 0.0425 s later
                    // reports 42 ms, because the cast truncates.
                    onDelayEvent((int)((Time.realtimeSinceStartup - beatTime) * 1000));
                }
            }
            else
            {
                DataPackage package = DataPackage.Parse(data);
                if (package != null)
                {
                    if (isLog)
                    {
                        Debug.Log("[UDPDemo] " + package.state + " " + package.counter + " of " + package.userId);
                    }
                    CTFUdpDataEventDispatcher.Instance.DispatchEvent((short)package.state, package);
                }
            }
        }
    }

    private void SetState(UDPSate next)
    {
        state = next;
        Debug.Log("[UDPDemo] " + next);
        if (onCallBack != null)
        {
            onCallBack(next);
        }
    }

    void OnDestroy()
    {
        // Stops the repeating HeartBeat before the client is closed and cleared.
        CancelInvoke();
        if (client != null)
        {
            client.Close();
            client = null;
        }
        state = UDPSate.Close;
    }
}
