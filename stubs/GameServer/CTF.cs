// The stand-in for the game's servers: the capture-the-flag game of the game socket, from the
// settings' "ctf" ({"room_id": N, "max_hp": N, "dps": N, "supplies": [{"id", "extra", "life_time",
// "position"}], "stations": [{"station_id", "buff_type"}]}). A client that starts a game
// (WcUserInstance.CTFGameStart) joins the one room, in the team with fewer players (red first); each
// player in the room gets the room (room_id, its faction, user_info), and the newcomer the live
// supplies (WcUserInstance.supplyCreate, the settings' supplies are dropped when the room opens) and
// the stations' next buffs (WcCTFBuffState.nextBuffCreate). Each player has max_hp HP: a heal
// (WcFlagActivity.addBlood, blood a share of max_hp) and a hit (WcFlagActivity.attack, dps off) are
// told to the room (addBlood with the new total_blood, lossHP); in a solo game (solo_game 1, the
// training) the client's computer players, by the ids it gives, have max_hp HP too and hit the
// player, and only that client hears it. A supply asked for
// (WcUserInstance.supplyCreate, by the id of a supply of the settings) is dropped with the next number;
// the first player who eats a live supply (WcCTFBuffState.newAddBuff) gets it and the room hears it;
// a supply past its life_time seconds is gone. The CTF UDP relay (on the race's UDP server, whose
// room joins and heartbeats it shares): moves to the room's others, ACKs to the mover, routes and a
// game over answered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    private class CtfPlayer
    {
        public int UserId;
        public int Faction;
        public int Hp;
        public Dictionary<int, int> BotHp = new Dictionary<int, int>();
    }

    private class CtfSupply
    {
        public JObject Message;
        public DateTime End;
    }

    /// <summary>The settings' "ctf".</summary>
    private JObject ctf = new JObject();

    private readonly Dictionary<Client, CtfPlayer> ctfPlayers = new Dictionary<Client, CtfPlayer>();
    private readonly Dictionary<int, CtfSupply> ctfSupplies = new Dictionary<int, CtfSupply>();
    private int ctfSupplyNumber;

    private int CtfRoom { get { return (int?)ctf["room_id"] ?? 1; } }
    private int CtfMaxHp { get { return (int?)ctf["max_hp"] ?? 100; } }

    private void HandleCtf(Client client, string cmd, JObject message)
    {
        switch (cmd)
        {
            case "WcUserInstance.CTFGameStart":
                JoinCtf(client);
                break;
            case "WcFlagActivity.addBlood":
                CtfHeal(client, (float?)message["blood"] ?? 0f);
                break;
            case "WcFlagActivity.attack":
                CtfHit(client, (int?)message["attacker_id"] ?? 0, (int?)message["target_id"] ?? 0, (int?)message["solo_game"] == 1);
                break;
            case "WcUserInstance.supplyCreate":
                JToken config = ((JArray)ctf["supplies"] ?? new JArray()).FirstOrDefault(s => (int?)s["id"] == (int?)message["id"]);
                if (config != null)
                {
                    DropSupply((JObject)config, message["position"] as JArray);
                }
                break;
            case "WcCTFBuffState.newAddBuff":
                EatSupply(client, (int?)message["number"] ?? 0);
                break;
        }
    }

    private void JoinCtf(Client client)
    {
        int userId;
        lock (chatUsers)
        {
            chatUsers.TryGetValue(client, out userId);
        }
        bool opens;
        lock (ctfPlayers)
        {
            opens = ctfPlayers.Count == 0;
            if (!ctfPlayers.ContainsKey(client))
            {
                int red = ctfPlayers.Values.Count(p => p.Faction == 0);
                ctfPlayers[client] = new CtfPlayer { UserId = userId, Faction = red <= ctfPlayers.Count - red ? 0 : 1, Hp = CtfMaxHp };
            }
        }
        var users = new JArray();
        foreach (var player in CtfRoomPlayers())
        {
            users.Add(new JObject { { "user_id", player.Value.UserId }, { "faction", player.Value.Faction }, { "seat", users.Count }, { "udp_server", "127.0.0.1:" + UdpPort } });
        }
        foreach (var player in CtfRoomPlayers())
        {
            Send(player.Key, new JObject
            {
                { "cmd", "WcUserInstance.CTFGameStart" }, { "room_id", CtfRoom }, { "faction", player.Value.Faction },
                { "user_info", users }, { "start_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds() },
            });
        }
        if (opens)
        {
            foreach (JObject supply in (JArray)ctf["supplies"] ?? new JArray())
            {
                DropSupply(supply, null);
            }
        }
        lock (ctfSupplies)
        {
            foreach (CtfSupply supply in ctfSupplies.Values.Where(s => !opens && s.End > DateTime.UtcNow))
            {
                Send(client, supply.Message);
            }
        }
        foreach (JObject station in (JArray)ctf["stations"] ?? new JArray())
        {
            Send(client, new JObject
            {
                { "cmd", "WcCTFBuffState.nextBuffCreate" }, { "room_id", CtfRoom }, { "station_id", station["station_id"] },
                { "buff_type", station["buff_type"] }, { "buff_id", station["buff_type"] }, { "waiting_time", 0 },
            });
        }
    }

    private KeyValuePair<Client, CtfPlayer>[] CtfRoomPlayers()
    {
        lock (ctfPlayers)
        {
            return ctfPlayers.ToArray();
        }
    }

    private void SendToCtfRoom(JObject message)
    {
        foreach (var player in CtfRoomPlayers())
        {
            Send(player.Key, message);
        }
    }

    private void CtfHeal(Client client, float blood)
    {
        CtfPlayer player;
        lock (ctfPlayers)
        {
            if (!ctfPlayers.TryGetValue(client, out player))
            {
                return;
            }
            player.Hp = Math.Min(CtfMaxHp, player.Hp + (int)(blood * CtfMaxHp));
        }
        SendToCtfRoom(new JObject { { "cmd", "WcFlagActivity.addBlood" }, { "flag_game_id", CtfRoom }, { "user_id", player.UserId }, { "blood", blood }, { "total_blood", player.Hp } });
    }

    private void CtfHit(Client client, int attackerId, int targetId, bool solo)
    {
        int dps = (int?)ctf["dps"] ?? 10;
        CtfPlayer attacker, target;
        lock (ctfPlayers)
        {
            if (!ctfPlayers.TryGetValue(client, out attacker))
            {
                return;
            }
            if (solo && targetId != attacker.UserId)
            {
                int hp;
                attacker.BotHp[targetId] = Math.Max(0, (attacker.BotHp.TryGetValue(targetId, out hp) ? hp : CtfMaxHp) - dps);
            }
            else
            {
                target = ctfPlayers.Values.FirstOrDefault(p => p.UserId == targetId);
                if (target == null)
                {
                    return;
                }
                target.Hp = Math.Max(0, target.Hp - dps);
            }
        }
        var lossHp = new JObject { { "cmd", "WcFlagActivity.lossHP" }, { "flag_game_id", CtfRoom }, { "attacker_id", solo ? attackerId : attacker.UserId }, { "target_id", targetId }, { "dps", dps } };
        if (solo)
        {
            Send(client, lossHp);
        }
        else
        {
            SendToCtfRoom(lossHp);
        }
    }

    private void DropSupply(JObject config, JArray position)
    {
        var supply = new JObject
        {
            { "cmd", "WcUserInstance.supplyCreate" }, { "room_id", CtfRoom }, { "id", config["id"] }, { "type", config["type"] ?? 0 },
            { "extra", config["extra"] }, { "life_time", config["life_time"] }, { "position", position ?? config["position"] },
        };
        lock (ctfSupplies)
        {
            supply["number"] = ++ctfSupplyNumber;
            ctfSupplies[ctfSupplyNumber] = new CtfSupply { Message = supply, End = DateTime.UtcNow.AddSeconds((int?)config["life_time"] ?? 0) };
        }
        SendToCtfRoom(supply);
    }

    private void EatSupply(Client client, int number)
    {
        CtfSupply supply;
        lock (ctfSupplies)
        {
            if (!ctfSupplies.TryGetValue(number, out supply))
            {
                return;
            }
            ctfSupplies.Remove(number);
        }
        if (supply.End > DateTime.UtcNow)
        {
            var eaten = (JObject)supply.Message.DeepClone();
            eaten["cmd"] = "WcCTFBuffState.newAddBuff";
            SendToCtfRoom(eaten);
        }
    }

    /// <summary>
    /// The CTF UDP relay: a data packet goes to the others of the sender's room as MoveData, an ACK
    /// to the user it names (the data's sender), a route and a game over back to the sender.
    /// </summary>
    private void HandleCtfUdp(byte state, byte[] data, IPEndPoint from)
    {
        if (data.Length < 10)
        {
            return;
        }
        int user = BitConverter.ToInt32(data, 6);
        switch (state)
        {
            case 3:
            case 4:
                byte[] move = (byte[])data.Clone();
                move[4] = 7;
                foreach (IPEndPoint other in UdpRoomOthers(user, from))
                {
                    UdpSend(move, other);
                }
                break;
            case 5:
                IPEndPoint to = null;
                lock (udpRooms)
                {
                    foreach (Dictionary<int, IPEndPoint> members in udpRooms.Values)
                    {
                        if (members.ContainsKey(user))
                        {
                            to = members[user];
                        }
                    }
                }
                if (to != null)
                {
                    UdpSend(data, to);
                }
                break;
            case 8:
            case 9:
                Log("udp ctf " + (state == 8 ? "route of " : "game over of ") + user, "udp ctf " + (state == 8 ? "route of user " : "game over of user ") + user + " answered");
                UdpSend(data, from);
                break;
        }
    }

    private void LeaveCtf(Client client)
    {
        lock (ctfPlayers)
        {
            if (!ctfPlayers.Remove(client) || ctfPlayers.Count > 0)
            {
                return;
            }
        }
        lock (ctfSupplies)
        {
            ctfSupplies.Clear();
        }
    }
}
