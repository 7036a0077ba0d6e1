// The stand-in for the game's servers: racing. This part: the UDP server of the race (on
// 127.0.0.1, --udp-port), which answers the pings ([2][1][n] comes back as it is), the heartbeats
// ([1][1] comes back) and a user's join of a room's race ([10][2][game][room][user] comes back),
// and relays each race packet ([len][10][game][user][counter][body]) to the others of the room;
// and the web API's UDP calls: the tunnels to a game server (this UDP server), the UDP servers,
// and the report of the UDP server a game took. The karting rooms of the game socket: the room
// list (WcRacingConf.getAvailableRoomList), create, join (403 when the room is full or racing),
// the members' state (ready), leave (the next member becomes the host), and the host's start
// (WcRacingRoom.startGame to the room); the race: each racer's best time, each finish
// (WcRacing.newRacingEnd: the rank to the racer, WcRacing.racingEnd to the others) and, once all
// are through or the time is out (WcRacing.timeOut), the ranking (WcRacing.getRanking) and each
// racer's reward (WcRacing.reward: coins by rank). Each room's UDP server is this one. The
// garage: each car's (by unique id) six parts at level 1 to 3, answered to the web API's
// WcRacingGame.getCurrentParts; WcRacingUpgrade.upgrade raises a part a level (code 200), or
// answers 403 when it is at level 3.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>
    /// StartUdp binds the loopback port (a UdpPort of zero takes the one the system gives) and
    /// starts a background thread that reads datagrams while running is set, drops any shorter than
    /// five bytes or whose leading Int32 is not the length of the rest, and passes states other
    /// than 1, 2 and 10 to HandleCtfUdp. Joins fill udpRooms, and a race packet goes to the other
    /// members of every room in which its user id joined from the sending address. The kart
    /// messages work under one lock on kartRooms: a message's room is found by room_id, else by the
    /// room that holds the connection. EndRace sets state 4 and removes the room, so it runs once
    /// per room; it ranks those through in their order before the rest and gives (count − rank + 1)
    /// × 10 coins, so 40, 30, 20 and 10 for four racers. Part levels sit under "car/part" keys, and
    /// PartLevel with a raise of 0 stores a missing level as 1, so reading the garage also fills
    /// it.
    /// </summary>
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
            case "WcRacingGame.getCurrentParts":
                var cars = new JArray();
                foreach (JToken id in (JArray)message["data"] ?? new JArray())
                {
                    string car = (string)id["unique_id"] ?? "";
                    var current = new JObject();
                    var parts = new JArray();
                    foreach (string part in CarParts)
                    {
                        current[part] = PartLevel(car, part, 0);
                        parts.Add(new JObject { { "name", part }, { "max_level", 3 } });
                    }
                    cars.Add(new JObject { { "unique_id", car }, { "current", current }, { "parts", parts } });
                }
                return cars.ToString(Formatting.None);
        }
        return null;
    }

    private class KartMember
    {
        public int UserId;
        public string Name;
        public int VehicleId;
        public int State = -1;
        public Client Client;
        public float BestTime;
    }

    private class KartRoom
    {
        public int Id;
        public int HostId;
        public int MapId = 1;
        public int Round = 2;
        public int People = 4;
        public int Kind;
        public int Level;
        public int State;
        public readonly List<KartMember> Members = new List<KartMember>();
        public readonly List<int> Finished = new List<int>();
    }

    private readonly Dictionary<int, KartRoom> kartRooms = new Dictionary<int, KartRoom>();
    private int lastKartRoom;

    private int UserOf(Client client)
    {
        int id;
        lock (chatUsers)
        {
            chatUsers.TryGetValue(client, out id);
        }
        return id;
    }

    private JObject RoomInfo(KartRoom room)
    {
        KartMember host = room.Members.FirstOrDefault(m => m.UserId == room.HostId);
        return new JObject
        {
            { "id", room.Id }, { "type", room.Kind }, { "level", room.Level }, { "state", room.State },
            { "server_id", "127.0.0.1&" + UdpPort }, { "map_id", room.MapId }, { "round", room.Round },
            { "people_number", room.People }, { "current_people", room.Members.Count },
            { "user_id", room.HostId }, { "user_name", host == null ? "" : host.Name },
        };
    }

    private static JObject MemberInfo(KartMember member)
    {
        return new JObject { { "user_id", member.UserId }, { "user_name", member.Name }, { "vehicle_id", member.VehicleId }, { "state", member.State } };
    }

    private void SendRoom(KartRoom room, JObject message, KartMember except = null)
    {
        foreach (KartMember member in room.Members.ToList())
        {
            if (member != except)
            {
                Send(member.Client, message);
            }
        }
    }

    private void HandleRacing(Client client, string cmd, JObject message)
    {
        if (!cmd.StartsWith("WcRacing"))
        {
            return;
        }
        if (cmd == "WcRacingUpgrade.upgrade")
        {
            string car = (string)message["unique_id"] ?? "";
            string part = (string)message["part_name"] ?? "";
            int level = PartLevel(car, part, 0);
            bool raised = level < 3 && Array.IndexOf(CarParts, part) >= 0;
            Send(client, new JObject { { "cmd", cmd }, { "item_id", message["item_id"] }, { "code", raised ? 200 : 403 }, { "current", raised ? PartLevel(car, part, 1) : level } });
            return;
        }
        int user = UserOf(client);
        lock (kartRooms)
        {
            KartRoom room = null;
            int roomId = (int?)message["room_id"] ?? 0;
            if (!kartRooms.TryGetValue(roomId, out room))
            {
                room = kartRooms.Values.FirstOrDefault(r => r.Members.Any(m => m.Client == client));
            }
            KartMember me = room == null ? null : room.Members.FirstOrDefault(m => m.Client == client);
            switch (cmd)
            {
                case "WcRacingConf.getAvailableRoomList":
                    Send(client, new JObject { { "cmd", cmd }, { "list", new JArray(kartRooms.Values.Select(RoomInfo)) } });
                    break;
                case "WcRacingRoom.createRoom":
                    room = new KartRoom
                    {
                        Id = ++lastKartRoom, HostId = user, MapId = (int?)message["map_id"] ?? 1, Round = (int?)message["round"] ?? 2,
                        People = (int?)message["people_number"] ?? 4, Kind = (int?)message["type"] ?? 0, Level = (int?)message["level"] ?? 0,
                    };
                    room.Members.Add(new KartMember { UserId = user, Name = (string)message["user_name"] ?? "user" + user, VehicleId = (int?)message["vehicle_id"] ?? 0, Client = client });
                    kartRooms[room.Id] = room;
                    Send(client, new JObject { { "cmd", cmd }, { "code", 200 }, { "data", RoomInfo(room) } });
                    break;
                case "WcRacingRoom.joinRoom":
                    if (room == null || room.State != 0 || room.Members.Count >= room.People)
                    {
                        Send(client, new JObject { { "cmd", cmd }, { "code", room == null ? 404 : 403 } });
                        break;
                    }
                    var others = new JArray(room.Members.Select(MemberInfo));
                    me = new KartMember { UserId = user, Name = (string)message["user_name"] ?? "user" + user, VehicleId = (int?)message["vehicle_id"] ?? 0, Client = client };
                    room.Members.Add(me);
                    Send(client, new JObject { { "cmd", cmd }, { "code", 200 }, { "data", new JObject { { "rent", ((int?)message["rent"] ?? 0) == 1 }, { "room_detail", others } } } });
                    SendRoom(room, new JObject { { "cmd", "WcRacingRoom.newUserJoinRoom" }, { "user_id", me.UserId }, { "user_name", me.Name }, { "vehicle_id", me.VehicleId } }, me);
                    break;
                case "WcRacingRoom.updateStatus":
                    if (me != null)
                    {
                        me.State = (int?)message["state"] ?? 1;
                        SendRoom(room, new JObject { { "cmd", "WcRacingRoom.userUpdateStatus" }, { "user_id", user }, { "state", me.State } });
                    }
                    break;
                case "WcRacingRoom.leaveRoom":
                    if (me != null)
                    {
                        room.Members.Remove(me);
                        SendRoom(room, new JObject { { "cmd", "WcRacingRoom.userLeaveRoom" }, { "user_id", user } });
                        if (room.Members.Count == 0)
                        {
                            kartRooms.Remove(room.Id);
                        }
                        else if (room.HostId == user)
                        {
                            room.HostId = room.Members[0].UserId;
                            SendRoom(room, new JObject { { "cmd", "WcRacingRoom.newHostControlRoom" }, { "host_id", room.HostId } });
                        }
                    }
                    break;
                case "WcRacingRoom.startGame":
                    if (me != null && room.HostId == user)
                    {
                        room.State = 1;
                        SendRoom(room, new JObject { { "cmd", cmd }, { "room_id", room.Id } });
                    }
                    break;
                case "WcRacing.setBestTime":
                    if (me != null)
                    {
                        me.BestTime = (float?)message["best_time"] ?? 0f;
                    }
                    break;
                case "WcRacing.newRacingEnd":
                    if (room == null)
                    {
                        // A race without a room (alone): the racer is the room.
                        room = new KartRoom { Id = roomId, HostId = user, Round = 1 };
                        room.Members.Add(me = new KartMember { UserId = user, Name = "user" + user, Client = client });
                    }
                    if (me != null && !room.Finished.Contains(user))
                    {
                        room.Finished.Add(user);
                        var end = new JObject { { "user_id", user }, { "message", me.Name }, { "ranking", room.Finished.Count } };
                        Send(client, new JObject(end) { { "cmd", cmd } });
                        SendRoom(room, new JObject(end) { { "cmd", "WcRacing.racingEnd" } }, me);
                        if (room.Finished.Count == room.Members.Count)
                        {
                            EndRace(room);
                        }
                    }
                    break;
                case "WcRacing.timeOut":
                    if (room != null)
                    {
                        EndRace(room);
                    }
                    break;
            }
        }
    }

    /// <summary>The ranking (those through first, in their order, then the others) to the room, then each one's reward.</summary>
    private void EndRace(KartRoom room)
    {
        if (room.State == 4)
        {
            return;
        }
        room.State = 4;
        kartRooms.Remove(room.Id);
        List<KartMember> order = room.Members.OrderBy(m => room.Finished.Contains(m.UserId) ? room.Finished.IndexOf(m.UserId) : int.MaxValue).ToList();
        var list = new JArray();
        for (int i = 0; i < order.Count; i++)
        {
            list.Add(new JObject { { "id", i + 1 }, { "room_id", room.Id }, { "user_id", order[i].UserId }, { "round", room.Round }, { "coins", (order.Count - i) * 10 }, { "best_lap_time", order[i].BestTime } });
        }
        SendRoom(room, new JObject { { "cmd", "WcRacing.getRanking" }, { "room_id", room.Id }, { "list", list } });
        for (int i = 0; i < order.Count; i++)
        {
            Send(order[i].Client, new JObject { { "cmd", "WcRacing.reward" }, { "error", 200 }, { "room_id", room.Id }, { "user_id", order[i].UserId }, { "ranking", i + 1 }, { "coins", (order.Count - i) * 10 } });
        }
        Log(null, "race of room " + room.Id + " over: " + string.Join(",", order.Select(m => m.UserId)));
    }

    private static readonly string[] CarParts = { "suspend", "brake", "engine", "gearbox", "turbo", "nitro" };

    /// <summary>The garage's part levels by car and part (level 1 at first).</summary>
    private readonly Dictionary<string, int> partLevels = new Dictionary<string, int>();

    /// <summary>Raises a car's part by so many levels and gives its level.</summary>
    private int PartLevel(string car, string part, int raise)
    {
        lock (partLevels)
        {
            int level;
            if (!partLevels.TryGetValue(car + "/" + part, out level))
            {
                level = 1;
            }
            return partLevels[car + "/" + part] = level + raise;
        }
    }
}
