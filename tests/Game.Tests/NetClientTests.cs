/*
 * Starts a GameServer for each test and connects a NetClient harness to its SocketPort, over
 * WebSocket or over the IOCP client. Frames are pumped with Player.Run in loops bounded by a
 * stopwatch, since the connection advances only as frames run. The server is stopped in finally
 * whether or not the asserts pass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>NetClient, the socket test harness, over TcpClientV2 (WebSocket).</summary>
public class NetClientTests : Scene
{
    [Fact]
    public void AnswersEachMessageWithAHeartbeatOverWebSocket()
    {
        var server = new GameServer(0, 0, null) { Output = null };
        server.Start();
        try
        {
            var harness = new GameObject("NetClient").AddComponent<NetClient>();
            harness.type = NetWorkType.WebSocket;
            harness.Connect(ServerManager.WebSocketMeta(new IP_Port("127.0.0.1", server.SocketPort)));
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // The loop ends on the first heartbeat or after 10 seconds; the assertion after it is
            // what fails the test on a timeout.
            while (!server.ReceivedSnapshot().Contains("<heartbeat>") && clock.Elapsed.TotalSeconds < 10)
            {
                Player.Run(1, 10);
            }
            Assert.Contains("<heartbeat>", server.ReceivedSnapshot());
            Assert.Equal(SocketStatus.Connected, harness.ConnectStatus);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void SeesTheServerCloseTheConnectionOverIOCP()
    {
        var server = new GameServer(0, 0, null) { Output = null };
        server.Start();
        try
        {
            var harness = new GameObject("NetClient").AddComponent<NetClient>();
            harness.type = NetWorkType.IOCPClient;
            harness.Connect(new IP_Port("127.0.0.1", server.SocketPort));
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (harness.ConnectStatus != SocketStatus.Connected && clock.Elapsed.TotalSeconds < 10)
            {
                Player.Run(1, 10);
            }
            Assert.Equal(SocketStatus.Connected, harness.ConnectStatus);
            // DropAll closes the connections from the server side; the same stopwatch allows 20
            // seconds in all for the client to report Disconnected.
            server.DropAll();
            while (harness.ConnectStatus == SocketStatus.Connected && clock.Elapsed.TotalSeconds < 20)
            {
                Player.Run(1, 10);
            }
            Assert.Equal(SocketStatus.Disconnected, harness.ConnectStatus);
        }
        finally
        {
            server.Stop();
        }
    }
}
