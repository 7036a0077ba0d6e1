/*
 * Keeps one WebSocket connection for the game socket and passes what arrives to ClientBase.
 * Connect drops any earlier connection. A background thread then opens the socket, reports each
 * status change and hands every received chunk to Recive until the server closes or the socket
 * fails. Send frames data with Lencode and writes it on the caller's thread. Close cancels the
 * thread's token before aborting, so the failure the abort causes is not reported as an error.
 */
using System;
using System.Net;
using System.Net.WebSockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game-socket client over WebSocket: each binary message carries length-prefixed frames,
/// as on TCP.
/// </summary>
public class TcpClientV2 : ClientBase
{
    private ClientWebSocket webSocket;
    private CancellationTokenSource cancel;

    public TcpClientV2()
    {
        TAG = "<TcpClientV2>";
    }

    public override bool IsSocketConnected()
    {
        return webSocket != null && webSocket.State == WebSocketState.Open;
    }

    public override void Connect(IPEndPoint ipEndpoint, bool useConnectTimeOut = false)
    {
        Connect("ws://" + ipEndpoint + "/wsg");
    }

    public override void Connect(string address)
    {
        Close("reconnect");
        webSocket = new ClientWebSocket();
        cancel = new CancellationTokenSource();
        // The thread keeps its own socket and token, so a later Connect that replaces the fields
        // does not change the loop already running; that loop's token is cancelled instead.
        ClientWebSocket socket = webSocket;
        CancellationToken token = cancel.Token;
        UpdateConnStatus(SocketStatus.Connecting, address);
        new Thread(() => Run(socket, new Uri(address), token)) { IsBackground = true }.Start();
    }

    private void Run(ClientWebSocket socket, Uri uri, CancellationToken token)
    {
        try
        {
            if (!socket.ConnectAsync(uri, token).Wait(TimeSpan.FromSeconds(ConnectTimeout)))
            {
                UpdateConnStatus(SocketStatus.ConnectFail, TAG + " connect timeout: " + uri);
                return;
            }
            UpdateConnStatus(SocketStatus.Connected, uri.ToString());
            byte[] buffer = new byte[8192];
            while (socket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = socket.ReceiveAsync(new ArraySegment<byte>(buffer), token).Result;
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                // The next receive reuses the buffer, so each chunk is copied before Recive gets
                // it.
                byte[] data = new byte[result.Count];
                Array.Copy(buffer, data, result.Count);
                Recive(data);
            }
            UpdateConnStatus(SocketStatus.Disconnected, TAG + " closed by the server");
        }
        catch (Exception e)
        {
            if (!token.IsCancellationRequested)
            {
                UpdateConnStatus(SocketStatus.ConnectError, TAG + " " + e.GetBaseException().Message, e);
            }
        }
    }

    public override void Send(byte[] data)
    {
        byte[] frame = Lencode(data);
        if (frame == null || !IsSocketConnected())
        {
            return;
        }
        // The lock lets one send finish before the next starts on the same socket.
        lock (webSocket)
        {
            webSocket.SendAsync(new ArraySegment<byte>(frame), WebSocketMessageType.Binary, true, cancel.Token).Wait();
        }
    }

    public override void Close(string msg = "")
    {
        base.Close(msg);
        if (webSocket == null)
        {
            return;
        }
        cancel.Cancel();
        webSocket.Abort();
        webSocket.Dispose();
        webSocket = null;
        UpdateConnStatus(SocketStatus.Disconnected, msg);
    }

    public override void Dispose()
    {
        Close("Dispose");
    }
}
