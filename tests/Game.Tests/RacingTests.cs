using System;
using System.Net;
using System.Net.Sockets;
using KartingRacing;
using RaceSpace;
using UdpProtocol;
using UnityEngine;
using Xunit;

/// <summary>Racing and karting: the race's UDP, the rooms, the race and its end.</summary>
public class RacingTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public RacingTests(WorldFixture app)
    {
        this.app = app;
    }

    static byte[] RoomJoin(int room, int user)
    {
        byte[] join = new byte[14];
        BitConverter.GetBytes(10).CopyTo(join, 0);
        join[4] = 2;
        BitConverter.GetBytes(room).CopyTo(join, 6);
        BitConverter.GetBytes(user).CopyTo(join, 10);
        return join;
    }

    [Fact]
    public void TheFastestUdpServerIsPingedAndTheRaceSyncGoesThroughTheRelayBothWays()
    {
        UDPServerDelayClass fastest = null;
        FastUdpServer.fastestUdpOutput = server => fastest = server;
        FastUdpServer.Instance.PingFastUdpServer();
        app.RunUntil(() => fastest != null, 15);
        Assert.Equal(app.server.UdpPort, fastest.port);
        Assert.True(fastest.backCount > 0);
        Assert.Equal(UDPServerLevel.excellent, fastest.getDelayLevel());

        // Another racer of room 5 (user 99) and this program (user 7) meet at the relay.
        var other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        other.Client.ReceiveTimeout = 10000;
        var relay = new IPEndPoint(IPAddress.Loopback, app.server.UdpPort);
        try
        {
            other.Send(RoomJoin(5, 99), 14, relay);
            var from = new IPEndPoint(IPAddress.Any, 0);
            Assert.Equal(14, other.Receive(ref from).Length);

            KartingRoomControl.Instance.RoomId = 5;
            KartingRoomControl.Instance.ServerId = "127.0.0.1&" + app.server.UdpPort;
            int syncUser = 0;
            RaceSyncInformation sync = null;
            SocketUDP.Instance.syncRaceDelegate = (user, counter, info) => { syncUser = user; sync = info; };
            SocketUDP.Instance.StartConnect();
            app.RunUntil(() => app.ServerGot("udp join 5 " + SocketFixture.UserId), 15);
            Assert.True(app.ServerGot("Server.sendUdpResult"));

            var mine = new RaceSyncInformation { position = new Vector3(1f, 2f, 3f), eulerAngles = new Vector3(0f, 90f, 0f), speed = 12f };
            app.RunUntil(() =>
            {
                SocketUDP.Instance.SendMsg(SocketFixture.UserId, mine.getBytes());
                return other.Available > 0;
            }, 10);
            byte[] got = other.Receive(ref from);
            Assert.Equal(10, got[4]);
            Assert.Equal(SocketFixture.UserId, BitConverter.ToInt32(got, 6));

            // The other's packet, its header then the body, reaches syncRaceDelegate.
            var theirs = new RaceSyncInformation { position = new Vector3(4f, 0f, -6f), speed = 3f };
            byte[] body = theirs.getBytes();
            byte[] packet = new byte[12 + body.Length];
            BitConverter.GetBytes(8 + body.Length).CopyTo(packet, 0);
            packet[4] = 10;
            BitConverter.GetBytes(99).CopyTo(packet, 6);
            BitConverter.GetBytes((ushort)1).CopyTo(packet, 10);
            body.CopyTo(packet, 12);
            other.Send(packet, packet.Length, relay);
            app.RunUntil(() => sync != null, 10);
            Assert.Equal(99, syncUser);
            Assert.Equal(new Vector3(4f, 0f, -6f), sync.position);
            Assert.Equal(3f, sync.speed);
        }
        finally
        {
            other.Close();
            UnityEngine.Object.Destroy(SocketUDP.Instance.gameObject);
            KartingRoomControl.Instance.Dispose();
        }
    }
}
