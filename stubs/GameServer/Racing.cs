// The stand-in for the game's servers: racing. This part: the UDP server of the race (on
// 127.0.0.1, --udp-port), which answers the pings ([2][1][n] comes back as it is), the heartbeats
// ([1][1] comes back) and a user's join of a room's race ([10][2][game][room][user] comes back),
// and relays each race packet ([len][10][game][user][counter][body]) to the others of the room;
// and the web API's UDP calls: the tunnels to a game server (this UDP server), the UDP servers,
// and the report of the UDP server a game took.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    public int UdpPort { get; set; }

    private UdpClient udp;

    /// <summary>The race's users by room: the address each sends from.</summary>
    private readonly Dictionary<int, Dictionary<int, IPEndPoint>> udpRooms = new Dictionary<int, Dictionary<int, IPEndPoint>>();

    private void StartUdp()
    {
        udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, UdpPort));
        UdpPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
        new Thread(UdpLoop) { IsBackground = true, Name = "GameServer udp" }.Start();
    }

    private void UdpLoop()
    {
        while (running)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            byte[] data;
            try
            {
                data = udp.Receive(ref from);
            }
            catch (SocketException)
            {
                // A closed port of a client that left (ICMP) shows here on some systems.
                continue;
            }
            catch (Exception)
            {
                break;
            }
            if (data.Length < 5 || BitConverter.ToInt32(data, 0) != data.Length - 4)
            {
                continue;
            }
            byte state = data[4];
            if (state == 1)
            {
                // A ping ([2][1][n]) or a heartbeat ([1][1]): it goes back as it came.
                UdpSend(data, from);
            }
            else if (state == 2 && data.Length == 14)
            {
                int room = BitConverter.ToInt32(data, 6);
                int user = BitConverter.ToInt32(data, 10);
                lock (udpRooms)
                {
                    Dictionary<int, IPEndPoint> members;
                    if (!udpRooms.TryGetValue(room, out members))
                    {
                        members = udpRooms[room] = new Dictionary<int, IPEndPoint>();
                    }
                    members[user] = from;
                }
                Log("udp join " + room + " " + user, "udp room " + room + ": user " + user + " from " + from);
                UdpSend(data, from);
            }
            else if (state == 10 && data.Length >= 12)
            {
                int user = BitConverter.ToInt32(data, 6);
                ushort counter = BitConverter.ToUInt16(data, 10);
                int sent = 0;
                foreach (IPEndPoint other in UdpRoomOthers(user, from))
                {
                    UdpSend(data, other);
                    sent++;
                }
                if (counter % 100 == 1)
                {
                    Log(null, "udp race packet " + counter + " of user " + user + " relayed to " + sent);
                }
            }
            else
            {
                HandleCtfUdp(state, data, from);
            }
        }
    }

    /// <summary>The others of the room in which this user joined from this address.</summary>
    private List<IPEndPoint> UdpRoomOthers(int user, IPEndPoint from)
    {
        var others = new List<IPEndPoint>();
        lock (udpRooms)
        {
            foreach (Dictionary<int, IPEndPoint> members in udpRooms.Values)
            {
                IPEndPoint own;
                if (members.TryGetValue(user, out own) && own.Equals(from))
                {
                    foreach (var member in members)
                    {
                        if (member.Key != user)
                        {
                            others.Add(member.Value);
                        }
                    }
                }
            }
        }
        return others;
    }

    private void UdpSend(byte[] data, IPEndPoint to)
    {
        try
        {
            udp.Send(data, data.Length, to);
        }
        catch (Exception)
        {
        }
    }

    private string RacingApiReply(string cmd, JObject message)
    {
        switch (cmd)
        {
            case "Server.getUdpServerTunnels":
                return new JArray("127.0.0.1:" + UdpPort).ToString(Formatting.None);
            case "Server.getUdpServerList":
                return new JArray(new JObject { { "id", 1 }, { "host", "127.0.0.1" }, { "udp_port", UdpPort } }).ToString(Formatting.None);
        }
        return null;
    }
}
