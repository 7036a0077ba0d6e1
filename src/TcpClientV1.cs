/*
 * TCP client built on the Begin/End asynchronous socket calls. Connect replaces any live socket
 * and starts BeginConnect. ConnectCallback then starts a receive loop in which ReceiveSocket
 * copies each read out of readbuff, passes it to ClientBase.Recive for framing and issues the next
 * BeginReceive. Send frames the payload with Lencode and uses BeginSend by default. Failures are
 * reported through UpdateConnStatus, and Close clears the buffered bytes, closes the socket and
 * reports Disconnected.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// 使用Aysnc CallBack实现TCP异步链接.使用BeginSend()方法后台异步发送
/// </summary>
public class TcpClientV1 : ClientBase
{
    protected Socket mSocket;
    protected IPEndPoint ipEndPoint;
    /// <summary>
    /// Set true once a connect completes successfully.
    /// </summary>
    public bool connected;

    ~TcpClientV1()
    {
        readbuff = null;
    }

    /// <summary>
    /// Single 1024-byte read buffer shared by every receive. Only one receive is outstanding at a
    /// time, because the next BeginReceive is issued only after the previous data has been copied
    /// out.
    /// </summary>
    private byte[] readbuff = new byte[1024];

    public TcpClientV1()
    {
        TAG = "<AsyncCallbackSocket>";
    }

    /// <summary>
    /// Static, so it turns Log output on or off for all instances at once.
    /// </summary>
    public static bool showLog;

    public override bool IsSocketConnected()
    {
        return mSocket != null ? mSocket.Connected : false;
    }

    public string IP = "";

    public virtual IPEndPoint IpEndPoint
    {
        get { return ipEndPoint; }
    }


    /// <summary>
    /// 启动socket连接
    /// 开始连接服务器
    /// </summary>
    public void Connect(IPEndPoint ipEndPoint)
    {
        if (ipEndPoint == null)
        {
            UnityEngine.Debug.LogError(TAG + "Function:Connection >> Connection ipAndPort = null");
            return;
        }

        try
        {
            // A live connection is closed before reconnecting, so only one socket is owned at a
            // time.
            if (IsSocketConnected())
            {
                var lastLocalEndPoint = mSocket.LocalEndPoint;
                Close(TAG + "Function:Connection >> Reconnecting, Close last time Connected Socket：LocalEndPoint=" +
                      lastLocalEndPoint + "  Time=" + DateTime.Now);
                UpdateConnStatus(SocketStatus.Disconnected,
                    TAG + "Function:Connection >> Reconnecting, Close last time Connected Socket：LocalEndPoint=" +
                    lastLocalEndPoint);
            }


            this.ipEndPoint = ipEndPoint;
            IP = ipEndPoint.ToString();
            // Leftover bytes of the old connection are dropped so they cannot prefix the new
            // stream.
            if (cache != null)
            {
                cache.Clear();
            }

            mSocket = new Socket(ipEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

            //开始请求连接服务器
            UpdateConnStatus(SocketStatus.Connecting, "Connecting");

            // The socket is passed as the async state and read back in ConnectCallback.
            mSocket.BeginConnect(this.ipEndPoint, new AsyncCallback(ConnectCallback), mSocket);
        }
        catch (Exception ex)
        {
            // Exceptions thrown synchronously by socket creation or BeginConnect are reported as
            // ConnectError. Asynchronous failures surface in ConnectCallback.
            UpdateConnStatus(SocketStatus.ConnectError, TAG + "Functon：Connection >> ERROR when Connecting！", ex);
        }
    }


    /// <summary>
    /// 覆盖父类方法，可以选择连接超时时间
    /// </summary>
    public override void Connect(IPEndPoint ipEndPoint, bool useConnectTimeOut = false)
    {
        Connect(ipEndPoint);
        if (useConnectTimeOut)
        {
            // No timer is started here; the flag only produces this log line.
            Debug.Log("useConnectTimeOut Not Enable !!!");
        }
    }

    /// <summary>
    /// AYNC Scoket具体连接
    /// 主要解决：服务器没启动时，再连接会直接报错导致的游戏崩溃的问题
    /// </summary>
    /// <param name="ar">遥控器.</param>
    private void ConnectCallback(IAsyncResult ar)
    {
        //检测是否有遥控器是否为空 和套接字是否是已经连接
        try
        {
            var socketT = ar.AsyncState as Socket;
            // EndConnect throws when the connect failed, for example when the server is not
            // listening. The catch below turns that into a ConnectError status instead of an
            // unhandled exception.
            socketT.EndConnect(ar);
            if (socketT == null || socketT.Connected == false)
            {
                UpdateConnStatus(SocketStatus.ConnectFail,
                    TAG + "Functon：ReceiveSocket. >> Connecting Failed！   Maybe  mSocket==null ,or mSocket.Connected=false ");
                return;
            }

            connected = true;
            UpdateConnStatus(SocketStatus.Connected,
                "Connected : [[Local_IP=" + socketT.LocalEndPoint + ",    Remote_IP=" + (socketT.RemoteEndPoint) +
                "]]");
            //启动线程接收!
            socketT.BeginReceive(readbuff, 0, readbuff.Length, SocketFlags.None, new AsyncCallback(ReceiveSocket),
                socketT);
        }
        catch (Exception ex)
        {
            UpdateConnStatus(SocketStatus.ConnectError,
                TAG + "Functon：ConnectCallback >> Exception When Connecting！" + ex.Message, ex);
        }
    }

    /// <summary>
    /// 接收消息回调
    /// </summary>
    /// <param name="ar">套接字</param>
    private void ReceiveSocket(IAsyncResult ar)
    {
        // Preset so the catch message shows a value even when EndReceive never ran.
        var socketError = System.Net.Sockets.SocketError.SocketError;
        try
        {
            var socketT = ar.AsyncState as Socket;
            if (socketT == null || socketT.Connected == false)
            {
                
                UpdateConnStatus(SocketStatus.Disconnected,
                    TAG + "Functon：ReceiveSocket. Receive Msg Failed!。 >> Maybe  mSocket==null ,or mSocket.Connected=false ");
                return;
            }

            var len = socketT.EndReceive(ar, out socketError);
            // A read of 0 bytes means the server closed the connection.
            if (len == 0)
            {
                Close(TAG + "Functon：ReceiveSocket >> Closed by the server");
                return;
            }

            var MsgByte = new byte[len];

            System.Buffer.BlockCopy(readbuff, 0, MsgByte, 0, len);
            // Recive throws InvalidDataException on a negative length header. The catch then
            // reports ConnectError and no new receive is started, so reading stops.
            Recive(MsgByte);
            socketT.BeginReceive(readbuff, 0, readbuff.Length, SocketFlags.None, new AsyncCallback(ReceiveSocket),
                socketT);
        }
        catch (Exception ex)
        {
            UpdateConnStatus(SocketStatus.ConnectError,
                TAG + " Functon：ReceiveSocket >> Recieve Msg abnormal！SocketError=" + socketError + "," + ex.Message, ex);
        }
    }

    /// <summary>
    /// 发送信息接口 主要是给服务器发送消息数据用，因为发送和接收处于同一线程会导致线程阻塞
    /// 缓解一下模拟异步上传效果(会造成发送队列)
    /// </summary>
    public override void Send(byte[] data)
    {
        Send(data, true);
    }

    /// <param name="msg">待发送数据.</param>
    /// <param name="isAsyncSend">是否异步发送</param>
    private void Send(byte[] msg, bool isAsyncSend)
    {
        if (mSocket == null || !mSocket.Connected)
        {
            UpdateConnStatus(SocketStatus.Disconnected,
                TAG + "Functon：Send. Send Msg Failed。 >> Maybe  mSocket==null ,or mSocket.Connected=false ");
            return;
        }

        try
        {
            var sendbyte = Lencode(msg);

            if (msg == null || msg.Length == 0)
            {
                return;
            }


            if (isAsyncSend)
            {
                //异步使用委托 原理都是使用异线程和回调函数实现的(当前是回调）
                mSocket.BeginSend(sendbyte, 0, sendbyte.Length, SocketFlags.None, sendCallback, mSocket);
            }
            else
            {
                // The synchronous path blocks until the data is handed to the socket.
                mSocket.Send(sendbyte);
            }

            Log(TAG + " Functon：[Send]  >> isAsyncSend = " + isAsyncSend +
                ",msg len=" + msg.Length) ;
        }
        catch (Exception ex)
        {
            // A one-byte message with the value 49 gets its own error text; any other failure uses
            // the general one.
            if (msg.Length == 1)
            {
                if (msg[0] == 49)
                {
                    UpdateConnStatus(SocketStatus.ConnectError,
                        TAG + " Functon：Send >> Abnormal When Send Msg！ Send HeartBeat" + ex.Message, ex);
                    return;
                }
            }

            UpdateConnStatus(SocketStatus.ConnectError,
                TAG + " Functon：Send >> Abnormal When Send Msg！ " + ex.Message, ex);
        }
    }

    /// <summary>
    /// 发送消息回调
    /// </summary>
    /// <param name="ar">Ar.</param>
    private void sendCallback(IAsyncResult ar)
    {
        var socketTT = ar.AsyncState as Socket;
        var error = SocketError.SocketError;
        try
        {
            // EndSend returns the error through the out parameter. An ObjectDisposedException
            // means the socket was closed before the send finished.
            socketTT.EndSend(ar, out error);
        }
        catch (ObjectDisposedException ex)
        {
            Debug.Log(TAG + "Function:sendCallback  " + ex.Message);
            return;
        }
        if (error != SocketError.Success)
        {
            // A failed send is only logged, and the connection status is left unchanged.
            Debug.Log(TAG + "Function:sendCallback  SocketError=" + error);
        }
    }

    public override void Close(string msg = "")
    {
        // Clears the receive cache before the socket goes away.
        base.Close("");
        if (mSocket != null)
        {
            if (mSocket.Connected)
            {
                // LocalEndPoint is read only while connected; otherwise a placeholder is written.
                msg = TAG + ":Close  >> msg:" + msg + "   [[Local_IP=" + mSocket.LocalEndPoint +
                      ",    Remote_IP=" + ipEndPoint + "]]";
            }
            else
            {
                msg = TAG + ":Close  >> msg:" + msg + "   [[Local_IP= ?????  ,   Remote_IP=" + ipEndPoint + "]]";
            }

            mSocket.Close();
            mSocket = null;
        }

        // Reported even when there was no socket; ClientBase drops it if the status is already
        // Disconnected.
        UpdateConnStatus(SocketStatus.Disconnected, msg);
    }

    public void Log(string msg)
    {
        if (showLog)
        {
            Debug.Log(msg);
        }
    }

    public override void Dispose()
    {
    }
}
