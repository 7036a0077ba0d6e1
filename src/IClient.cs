using System;
using System.Net;

/// <summary>
/// A game-socket client: connects, sends frames and reports what it receives and its status.
/// </summary>
public interface IClient
{
    Action<byte[]> OnReceiveMessage { get; set; }

    Action<SocketStatus, string, Exception> OnUpdateConnStatus { get; set; }

    bool IsSocketConnected();

    void Connect(string address);

    void Connect(IPEndPoint ipEndpoint, bool useConnectTimeOut = false);

    void Send(byte[] data);

    void Close(string msg = "");
}
