/*
 * Wraps one IOCPClient at a time and passes its status changes and received frames on to
 * ClientBase's UpdateConnStatus and OnReceiveMessage. Connect disposes the current client, clears
 * the cache, wires the callbacks of a fresh IOCPClient and stores it before connecting. Dispose
 * detaches those callbacks and clears the field, so a replaced socket's late events are dropped by
 * both the cleared delegates and the socket == client test.
 */
using System;
using System.Net;

/// <summary>
/// The IOCP client (SocketAsyncEventArgs) behind the IClient interface: each connect runs a new
/// IOCPClient and passes its status changes and received frames on to ClientBase's callbacks.
/// </summary>
public class TcpClientV3 : ClientBase
{
    private IOCPClient client;

    public TcpClientV3()
    {
        TAG = "<TcpClientV3>";
    }

    public override bool IsSocketConnected()
    {
        // Reads the field once so the null test and the property read see the same client.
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

        IOCPClient current = new IOCPClient();
        current.ConnectTimeout = ConnectTimeout;
        current.OnUpdateConnStatus = OnClientStatus;
        current.OnReciveMessage = OnClientMessage;
        // Stored before Connect so status callbacks raised while connecting pass the socket ==
        // client filter in OnClientStatus.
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
        IOCPClient current = client;
        if (current == null || !current.IsSocketConnected)
        {
            UpdateConnStatus(SocketStatus.Disconnected, TAG + " Send >> not connected");
            return;
        }
        // Checked after the connection test, so empty data on a closed socket still reports
        // Disconnected.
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
        // Dispose has already cleared the socket's callbacks, so the Disconnected report must come
        // from here.
        Dispose();
        UpdateConnStatus(SocketStatus.Disconnected, msg);
    }

    /// <summary>Closes the running IOCPClient; it reports nothing more afterwards.</summary>
    public override void Dispose()
    {
        IOCPClient current = client;
        // Cleared before CloseSocket so any callback CloseSocket raises fails the socket == client
        // check.
        client = null;
        if (current != null)
        {
            current.OnUpdateConnStatus = null;
            current.OnReciveMessage = null;
            current.CloseSocket(TAG + " Dispose");
        }
    }

    private void OnClientStatus(ZenretecSocket socket, SocketStatus status, string msg, Exception ex)
    {
        // Ignores events from a socket that a later Connect or Dispose replaced.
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
}
