/*
 * TCP client built on SocketAsyncEventArgs. Connect creates the socket and a connect args object.
 * The completion of that args object, like every other operation here, is routed through
 * IO_Completed by LastOperation, and after a successful connect the same args object is reused for
 * receiving. Received bytes are buffered in cache and split into length-prefixed frames handed to
 * OnReciveData, while SendMessage frames outgoing data with Lencode. An optional timer started by
 * the two-argument Connect aborts an attempt still unconnected after ConnectTimeout seconds.
 * Connect failures, timeouts, receive errors and a peer close all end in CloseSocket, which
 * releases the args objects and the socket.
 */
using System;
using System.Net;
using System.Threading;
using UnityEngine;

public class IOCPClient : ZenretecSocket
{
    /// <summary>
    /// Connect-timeout timer, created only when a timeout is requested. It is disposed both at the
    /// end of its own callback and by OnConnectCompleted.
    /// </summary>
    private Timer mTimer;
    public DateTime startTime;
    /// <summary>
    /// Used for the connect and then, from StartRecive on, for every receive.
    /// </summary>
    private System.Net.Sockets.SocketAsyncEventArgs connectAsynArgs;
    private System.Net.Sockets.SocketAsyncEventArgs sendAsynArgs;

    ~IOCPClient()
    {
        mTimer = null;
        sendAsynArgs = null;
        connectAsynArgs = null;
    }

    public string IP = "";

    public IOCPClient()
    {
        TAG = "<IOCPClient>";
    }

    public override void SendMessage(byte[] jsonMessage, bool isAsync = false)
    {
        // Send transmits the buffer as given, so the length header is added here.
        var buff = Lencode(jsonMessage);
        Send(buff);
    }

    public override void CloseSocket(string msg = "")
    {
        if (showLog)
        {
            DebugLog(TAG + " CloseSocket >> :ip=" + IpEndPoint + ",msg=" + msg);
        }

        Dispose();
    }


    public void Connect(IPEndPoint remote)
    {
        // Stores the endpoint and clears leftover bytes, so frames from a previous connection
        // cannot mix with the new one.
        ipEndPoint = remote;
        IP = ipEndPoint.ToString();
        if (cache != null)
        {
            cache.Clear();
        }

        mSocket = new System.Net.Sockets.Socket(remote.AddressFamily, System.Net.Sockets.SocketType.Stream,
            System.Net.Sockets.ProtocolType.Tcp);

        connectAsynArgs = new System.Net.Sockets.SocketAsyncEventArgs();
        connectAsynArgs.UserToken = mSocket;
        connectAsynArgs.RemoteEndPoint = ipEndPoint;
        connectAsynArgs.Completed += IO_Completed;
        UpdateConnStatus(SocketStatus.Connecting, ipEndPoint.ToString());
        // ConnectAsync returns false when it finished synchronously. In that case Completed is not
        // raised, so the handler is called directly.
        if (!mSocket.ConnectAsync(connectAsynArgs))
        {
            OnConnectCompleted(this, connectAsynArgs);
        }
    }

    /// <summary>
    /// startTime is set first so the close messages can report how many seconds the attempt took.
    /// The timer is made before the connect starts, so a connect that fails at once cancels it.
    /// </summary>
    public override void Connect(IPEndPoint ipEndPoint, bool useConnectTimeOut = false)
    {
        startTime = DateTime.Now;
        if (useConnectTimeOut)
        {
            // Fires after ConnectTimeout seconds (3 by default). The callback disposes the timer
            // at its end, so the 10-second period does not lead to a second run. If
            // IsSocketConnected is false, it starts a disconnect whose completion reports the
            // timeout and closes the socket.
            mTimer = new System.Threading.Timer((state) =>
            {
                if (!IsSocketConnected)
                {
                    var args = new System.Net.Sockets.SocketAsyncEventArgs();
                    args.UserToken = mSocket;
                    args.RemoteEndPoint = ipEndPoint;
                    args.Completed += IO_Completed;
                    if (!mSocket.DisconnectAsync(args))
                    {
                        OnDisconnectCompleted(this, args);
                    }
                }

                mTimer.Dispose();
            }, null, TimeSpan.FromSeconds(ConnectTimeout), TimeSpan.FromSeconds(0 + 10));
        }
        Connect(ipEndPoint);
    }

    private void IO_Completed(object sender, System.Net.Sockets.SocketAsyncEventArgs e)
    {
        // Every args object in this class subscribes here, so one handler serves connect,
        // disconnect, receive and send completions.
        switch (e.LastOperation)
        {
            case System.Net.Sockets.SocketAsyncOperation.Connect:
                OnConnectCompleted(sender, e);
                break;
            case System.Net.Sockets.SocketAsyncOperation.Disconnect:
                OnDisconnectCompleted(sender, e);
                break;
            case System.Net.Sockets.SocketAsyncOperation.Receive:
                OnReceiveComplete(sender, e);
                break;
            case System.Net.Sockets.SocketAsyncOperation.Send:
                OnSendComplete(sender, e);
                break;
            default:
                DebugLog("The last operation completed on the socket was not a receive or send");
                break;
        }
    }

    private void OnConnectCompleted(object sender, System.Net.Sockets.SocketAsyncEventArgs e)
    {
        // The attempt is over either way, so the timeout timer is cancelled before it can abort a
        // finished connect.
        if (mTimer != null)
        {
            mTimer.Dispose();
        }

        if (e.SocketError == System.Net.Sockets.SocketError.Success)
        {
            UpdateConnStatus(SocketStatus.Connected, ipEndPoint.ToString());
            // Receiving reuses the connect args, whose UserToken already holds the socket.
            StartRecive(e);
        }
        else
        {
            UpdateConnStatus(SocketStatus.ConnectFail, ipEndPoint.ToString() + " ##### " + e.SocketError);
            CloseSocket(IP + "---------连接   失败. Error=" + e.SocketError + "  time:" +
                        (DateTime.Now - startTime).TotalSeconds);
        }
    }

    private void OnDisconnectCompleted(object sender, System.Net.Sockets.SocketAsyncEventArgs e)
    {
        UpdateConnStatus(SocketStatus.ConnectFail, ipEndPoint + " -- " + System.Net.Sockets.SocketError.TimedOut);
        // The timeout is reported as ConnectFail with TimedOut. Detaching from the connect args
        // keeps a late connect completion from reaching OnConnectCompleted while the socket is
        // being closed.
        connectAsynArgs.Completed -= IO_Completed;

        CloseSocket(IP + "---------连接 超时. Error=" + e.SocketError + "  time:" +
                    (DateTime.Now - startTime).TotalSeconds);
    }


    public void Send(byte[] data)
    {
        // Each send gets its own args object, so a frame still going out keeps its buffer.
        sendAsynArgs = new System.Net.Sockets.SocketAsyncEventArgs();
        sendAsynArgs.Completed += IO_Completed;

        sendAsynArgs.SetBuffer(data, 0, data.Length);
        sendAsynArgs.UserToken = mSocket;
        sendAsynArgs.RemoteEndPoint = ipEndPoint;
        if (!mSocket.SendAsync(sendAsynArgs))
        {
            OnSendComplete(this, sendAsynArgs);
        }
    }


    private void OnSendComplete(object sender, System.Net.Sockets.SocketAsyncEventArgs e)
    {
        // Disposes the per-send args once the send is done, whether it succeeded or not.
        e.Dispose();
    }

    public void StartRecive(System.Net.Sockets.SocketAsyncEventArgs e)
    {
        var socket = e.UserToken as System.Net.Sockets.Socket;
        // Each receive round reads at most 255 bytes, and longer frames are assembled across
        // rounds in cache. The buffer set here stays on this args object and is reused by every
        // later ReceiveAsync.
        byte[] buf = new byte[255];
        e.SetBuffer(buf, 0, buf.Length);
        if (!socket.ReceiveAsync(e))
        {
            OnReceiveComplete(this, e);
        }
    }

    private void OnReceiveComplete(object sender, System.Net.Sockets.SocketAsyncEventArgs e)
    {
        if (e.SocketError == System.Net.Sockets.SocketError.Success)
        {
            // Success with 0 bytes means the peer closed: reading stops and the socket is closed.
            if (e.BytesTransferred > 0)
            {
                var s = (System.Net.Sockets.Socket) e.UserToken;

                byte[] buffer = new byte[e.BytesTransferred];
                // Copies out just the bytes received, because the receive buffer is overwritten by
                // the next ReceiveAsync.
                Array.Copy(e.Buffer, e.Offset, buffer, 0, e.BytesTransferred);
                lock (cache)
                {
                    cache.AddRange(buffer);
                }

                do
                {
                    if (cache.Count < 4)
                    {
                        break;
                    }

                    // Same framing as ClientBase.Recive: a 4-byte host-order length, then the
                    // payload.
                    var dataLength = BitConverter.ToInt32(cache.GetRange(0, 4).ToArray(), 0);
                    if (dataLength < 0)
                    {
                        lock (cache)
                        {
                            cache.Clear();
                        }

                        // Unlike ClientBase.Recive, a negative length closes the connection
                        // instead of throwing, and returning here skips re-arming the receive.
                        CloseSocket(IP + " invalid message length=" + dataLength);
                        return;
                    }

                    if (dataLength > (cache.Count - 4))
                    {
                        break;
                    }

                    var sendData = cache.GetRange(4, dataLength).ToArray();
                    lock (cache)
                    {
                        cache.RemoveRange(0, dataLength + 4);
                    }

                    OnReciveData(sendData);
                } while (cache.Count > 4);

                // Re-arms the receive with the same args and buffer. A synchronous completion is
                // handled by calling this method again directly.
                if (!s.ReceiveAsync(e))
                {
                    OnReceiveComplete(sender, e);
                }
            }
            else
            {
                UpdateConnStatus(SocketStatus.Disconnected, IP + " closed by the server");
                CloseSocket(IP + " closed by the server");
            }
        }
        else
        {
            if (showLog)
            {
                DebugLog("服务器已经断开连接：e.SocketError=" + e.SocketError);
            }
            UpdateConnStatus(SocketStatus.Disconnected, IP + " SocketError=" + e.SocketError);
            CloseSocket(IP + " SocketError=" + e.SocketError);
        }
    }

    public void Dispose()
    {
        // Disposes the connect args, which also serve receives, and the most recent send args. The
        // socket is then shut down in both directions.
        if (connectAsynArgs != null)
        {
            connectAsynArgs.Dispose();
        }

        if (sendAsynArgs != null)
        {
            sendAsynArgs.Dispose();
            sendAsynArgs = null;
        }

        if (mSocket != null)
        {
            try
            {
                // Shutdown can throw if the socket never connected or is already closed. That is
                // ignored so that Close in finally still runs.
                mSocket.Shutdown(System.Net.Sockets.SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            finally
            {
                mSocket.Close();
            }
        }
    }
}
