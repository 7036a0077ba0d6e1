/*
 * Base for socket clients that frame each message with a 4-byte length header. Subclasses open the
 * socket and feed raw received bytes into Recive, which buffers them in cache, cuts out each
 * complete frame and passes its payload to OnReceiveMessage. Lencode builds the same frame for
 * sending. Status changes go through UpdateConnStatus, which raises OnUpdateConnStatus only when
 * the status actually changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
///  IClient的默认实现代码.
///  所有客户端都应继承于ClientBase
/// </summary>
public abstract class ClientBase : IClient
{
    public string TAG;

    /// 缓存，用来缓存接收到的消息，粘包处理
    public List<byte> cache { get; }

    /// <summary>
    /// Action 收到消息接口回调
    /// </summary>
    public Action<byte[]> OnReceiveMessage { get; set; }

    public Action<SocketStatus, string, Exception> OnUpdateConnStatus { get; set; }

    /// <summary>
    /// 连接超时时间
    /// </summary>
    public float ConnectTimeout { get; set; }

    /// 连接状态
    public SocketStatus mSocketStatus { get; private set; }

    public abstract bool IsSocketConnected();

    public ClientBase()
    {
        cache = new List<byte>();
        ConnectTimeout = 3;
        TAG = "";
    }

    public virtual void Connect(string address)
    {
    }

    public virtual void Connect(IPEndPoint ipEndpoint, bool useConnectTimeOut = false)
    {
    }

    public virtual void Close(string msg = "")
    {
        if (cache != null)
        {
            cache.Clear();
        }
    }

    public void UpdateConnStatus(SocketStatus status, string msg, Exception ex = null)
    {
        if (mSocketStatus != status)
        {
            // The status is stored before the callback is raised, so a handler that reports the
            // same status again (for example TcpClientV1.Close, which reports Disconnected) comes
            // back here, finds nothing changed and does not recurse.
            mSocketStatus = status;
            switch (mSocketStatus)
            {
                case SocketStatus.Connecting:
                case SocketStatus.Connected:
                    Debug.LogFormat("Client:<color=#00ff00ff>{0}</color>", status);
                    break;

                case SocketStatus.Disconnected:
                    break;
                case SocketStatus.ConnectFail:
                    break;
                case SocketStatus.ConnectError:
                    break;
            }

            if (OnUpdateConnStatus != null)
            {
                OnUpdateConnStatus(status, msg, ex);
            }
        }
    }

    /// <summary>
    /// 解析接收到的数据,处理粘包分包问题
    /// </summary>
    public virtual void Recive(byte[] data)
    {
        cache.AddRange(data);
        do
        {
            if (cache.Count < 4)
            {
                break;
            }

            // The header is read with BitConverter in host byte order, matching Lencode. Example:
            // cache holds 03 00 00 00 41 42 43 on a little-endian host; dataLength is 3, and 3 <=
            // 7 - 4, so bytes 4..6 form the payload and all 7 bytes are removed.
            var dataLength = BitConverter.ToInt32(cache.GetRange(0, 4).ToArray(), 0);
            if (dataLength < 0)
            {
                lock (cache)
                {
                    cache.Clear();
                }

                // The buffer is cleared before throwing, so no later call tries to parse the bad
                // header again.
                throw new InvalidDataException("Invalid message length: " + dataLength);
            }

            // There are too few bytes for the whole payload, so everything is kept until the next
            // call.
            if (dataLength > (cache.Count - 4))
            {
                break;
            }

            var sendData = cache.GetRange(4, dataLength).ToArray();

            lock (cache)
            {
                cache.RemoveRange(0, dataLength + 4);
            }

            if (OnReceiveMessage != null)
            {
                OnReceiveMessage(sendData);
            }
        } while (cache.Count > 4);
    }

    public static byte[] Lencode(byte[] msg)
    {
        // Null or empty input yields null rather than a header-only frame.
        if (msg == null || msg.Length == 0)
        {
            return null;
        }

        byte[] headbyte = BitConverter.GetBytes(msg.Length);
        byte[] sendbyte = new byte[headbyte.Length + msg.Length];
        headbyte.CopyTo(sendbyte, 0);
        msg.CopyTo(sendbyte, headbyte.Length);
        return sendbyte;
    }

    public abstract void Dispose();

    public abstract void Send(byte[] data);
}
