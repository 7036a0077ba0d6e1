using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// The IOCP client (SocketAsyncEventArgs) behind the IClient interface: each connect runs a new
/// IOCPClient, sending its frames one after another, and passes its status changes and received
/// frames on to ClientBase's callbacks.
/// </summary>
public class TcpClientV3 : ClientBase
{
    private QueuedSendClient client;

    public TcpClientV3()
    {
        TAG = "<TcpClientV3>";
    }

    public override bool IsSocketConnected()
    {
        IOCPClient current = client;
        return current != null && current.IsSocketConnected;
    }

    /// <summary>A connect drops the previous connection first, without reporting it.</summary>
    public override void Connect(IPEndPoint ipEndpoint, bool useConnectTimeOut = false)
    {
        if (ipEndpoint == null)
        {
            UnityEngine.Debug.LogError(TAG + " Connect >> ipEndpoint = null");
            return;
        }
        Dispose();
        if (cache != null)
        {
            cache.Clear();
        }

        QueuedSendClient current = new QueuedSendClient();
        current.ConnectTimeout = ConnectTimeout;
        current.OnUpdateConnStatus = OnClientStatus;
        current.OnReciveMessage = OnClientMessage;
        client = current;
        try
        {
            current.Connect(ipEndpoint, useConnectTimeOut);
        }
        catch (Exception ex)
        {
            UpdateConnStatus(SocketStatus.ConnectError, TAG + " Connect >> " + ex.Message, ex);
        }
    }

    /// <summary>Frames the data and sends it; without a connection it reports Disconnected.</summary>
    public override void Send(byte[] data)
    {
        QueuedSendClient current = client;
        if (current == null || !current.IsSocketConnected)
        {
            UpdateConnStatus(SocketStatus.Disconnected, TAG + " Send >> not connected");
            return;
        }
        if (data == null || data.Length == 0)
        {
            return;
        }
        try
        {
            current.SendMessage(data);
        }
        catch (Exception ex)
        {
            UpdateConnStatus(SocketStatus.ConnectError, TAG + " Send >> " + ex.Message, ex);
        }
    }

    public override void Close(string msg = "")
    {
        base.Close(msg);
        IOCPClient current = client;
        if (current != null)
        {
            msg = TAG + ":Close >> msg:" + msg + " Remote_IP=" + current.IpEndPoint;
        }
        Dispose();
        UpdateConnStatus(SocketStatus.Disconnected, msg);
    }

    /// <summary>Closes the running IOCPClient; it reports nothing more afterwards.</summary>
    public override void Dispose()
    {
        QueuedSendClient current = client;
        client = null;
        if (current != null)
        {
            current.OnUpdateConnStatus = null;
            current.OnReciveMessage = null;
            current.CloseSocket(TAG + " Dispose");
            current.DisposeSend();
        }
    }

    private void OnClientStatus(ZenretecSocket socket, SocketStatus status, string msg, Exception ex)
    {
        if (socket == client)
        {
            UpdateConnStatus(status, msg, ex);
        }
    }

    private void OnClientMessage(ZenretecSocket socket, MsgObject msg)
    {
        if (socket == client && OnReceiveMessage != null)
        {
            OnReceiveMessage(msg.Data);
        }
    }

    /// <summary>
    /// An IOCPClient whose frames go out one after another. IOCPClient sends every frame through
    /// one SocketAsyncEventArgs, so a frame sent while another is still going out replaces that
    /// one's buffer and fails.
    /// </summary>
    private class QueuedSendClient : IOCPClient
    {
        private readonly Queue<byte[]> sendQueue = new Queue<byte[]>();
        private SocketAsyncEventArgs sendArgs;
        private bool sending;

        public override void SendMessage(byte[] jsonMessage, bool isAsync = false)
        {
            byte[] frame = Lencode(jsonMessage);
            if (frame == null)
            {
                return;
            }
            lock (sendQueue)
            {
                sendQueue.Enqueue(frame);
                if (sending)
                {
                    return;
                }
                sending = true;
            }
            SendNext();
        }

        public void DisposeSend()
        {
            lock (sendQueue)
            {
                sendQueue.Clear();
            }
            if (sendArgs != null)
            {
                sendArgs.Dispose();
            }
        }

        /// <summary>Sends queued frames until one goes on in the background or none is left.</summary>
        private void SendNext()
        {
            while (true)
            {
                byte[] frame;
                lock (sendQueue)
                {
                    if (sendQueue.Count == 0)
                    {
                        sending = false;
                        return;
                    }
                    frame = sendQueue.Dequeue();
                }
                if (sendArgs == null)
                {
                    sendArgs = new SocketAsyncEventArgs();
                    sendArgs.Completed += OnSendCompleted;
                }
                sendArgs.SetBuffer(frame, 0, frame.Length);
                if (!StartSend() || !SendDone())
                {
                    return;
                }
            }
        }

        private void OnSendCompleted(object sender, SocketAsyncEventArgs e)
        {
            if (SendDone())
            {
                SendNext();
            }
        }

        /// <summary>False while the send goes on in the background, or when it could not start.</summary>
        private bool StartSend()
        {
            try
            {
                return !mSocket.SendAsync(sendArgs);
            }
            catch (Exception ex)
            {
                StopSending(SocketError.NotConnected, ex);
                return false;
            }
        }

        /// <summary>
        /// True when the whole frame is out; a frame sent only in part goes on with its rest.
        /// </summary>
        private bool SendDone()
        {
            while (true)
            {
                if (sendArgs.SocketError != SocketError.Success)
                {
                    StopSending(sendArgs.SocketError, null);
                    return false;
                }
                int rest = sendArgs.Count - sendArgs.BytesTransferred;
                if (rest <= 0)
                {
                    return true;
                }
                sendArgs.SetBuffer(sendArgs.Offset + sendArgs.BytesTransferred, rest);
                if (!StartSend())
                {
                    return false;
                }
            }
        }

        private void StopSending(SocketError error, Exception ex)
        {
            lock (sendQueue)
            {
                sendQueue.Clear();
                sending = false;
            }
            UpdateConnStatus(SocketStatus.ConnectError, TAG + " Send >> SocketError=" + error, ex);
        }
    }
}
