using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Base of the game-socket clients (AsyncCallbackSocket, IOCPClient): the socket, the receive
/// cache, the frame format (4-byte little-endian length, then the payload) and the status and
/// message callbacks.
/// </summary>
public abstract class ZenretecSocket
{
    public string TAG = "<ZenretecSocket>";

    /// <summary>Static, so it switches logging for every socket at once.</summary>
    public static bool showLog;

    protected Socket mSocket;
    protected IPEndPoint ipEndPoint;

    /// <summary>Received bytes not yet cut into frames.</summary>
    protected readonly List<byte> cache = new List<byte>();

    /// <summary>Seconds a connect may take when the caller asks for a timeout.</summary>
    public float ConnectTimeout { get; set; }

    /// <summary>Status changes, from the socket's threads.</summary>
    public Action<ZenretecSocket, SocketStatus, string, Exception> OnUpdateConnStatus { get; set; }

    /// <summary>Each received frame, from the socket's threads.</summary>
    public Action<ZenretecSocket, MsgObject> OnReciveMessage { get; set; }

    protected ZenretecSocket()
    {
        ConnectTimeout = 3;
    }

    public virtual bool IsSocketConnected
    {
        get { return mSocket != null && mSocket.Connected; }
    }

    public virtual IPEndPoint IpEndPoint
    {
        get { return ipEndPoint; }
    }

    public abstract void Connect(IPEndPoint ipEndPoint, bool useConnectTimeOut = false);

    /// <summary>Sends one message; the client adds the length prefix.</summary>
    public abstract void SendMessage(byte[] jsonMessage, bool isAsync = false);

    public abstract void CloseSocket(string msg = "");

    protected virtual void UpdateConnStatus(SocketStatus status, string msg = "", Exception ex = null)
    {
        if (showLog)
        {
            DebugLog(TAG + " " + status + " " + msg);
        }
        Action<ZenretecSocket, SocketStatus, string, Exception> callback = OnUpdateConnStatus;
        if (callback != null)
        {
            callback(this, status, msg, ex);
        }
    }

    /// <summary>Hands one frame's payload, as a received MsgObject, to OnReciveMessage.</summary>
    protected void OnReciveData(byte[] data)
    {
        MsgObject msg = new MsgObject(data, false);
        Action<ZenretecSocket, MsgObject> callback = OnReciveMessage;
        if (callback != null)
        {
            callback(this, msg);
        }
        else if (showLog)
        {
            DebugLog(TAG + " no receiver for a " + data.Length + "-byte message");
        }
    }

    public static void DebugLog(string msg)
    {
        Debug.Log(msg);
    }

    /// <summary>
    /// The frame of a message: its length as 4 bytes (little-endian), then the message. Null or
    /// empty gives null.
    /// </summary>
    public static byte[] Lencode(byte[] msg)
    {
        return ClientBase.Lencode(msg);
    }
}
