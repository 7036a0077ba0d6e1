// The stand-in for the game's servers: the 3D world of the game socket. Each client that has joined
// (WcUserPos.join1) is in the outdoor world (room type 0, id 0) at its last position; the others
// hear of its join (WcUserPos.user_join), its moves (WcUserPos.move1) and its leave (WcUserPos.leave,
// also when its connection closes), and a joining client hears of those already there. The web API
// gives each user's role attribute (User.getRoleAttribute).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    private class WorldUser
    {
        public int UserId;
        public JArray Position = new JArray(0f, 0f, 0f);
        public JArray Angles = new JArray(0f, 0f, 0f);
    }

    /// <summary>The users in the world, by the client they joined on.</summary>
    private readonly Dictionary<Client, WorldUser> worldUsers = new Dictionary<Client, WorldUser>();

    private void HandleWorld(Client client, string cmd, JObject message)
    {
        switch (cmd)
        {
            case "WcUserPos.join1":
                JoinWorld(client, (int?)message["user_id"] ?? 0);
                SendAnimals(client);
                break;
            case "WcUserPos.move1":
                MoveInWorld(client, message["data"] as JArray);
                break;
            case "WcUserPos.leave":
                LeaveWorld(client);
                break;
            case "WcAnimalPos.foundAnimal":
            case "WcAnimalPos.animalMoving":
            case "WcAnimalPos.releaseAnimal":
                HandleAnimals(client, cmd, message);
                break;
            default:
                HandleQuests(client, cmd, message);
                break;
        }
    }

    private void JoinWorld(Client client, int userId)
    {
        WorldUser user;
        KeyValuePair<Client, WorldUser>[] others;
        lock (worldUsers)
        {
            if (!worldUsers.TryGetValue(client, out user))
            {
                user = worldUsers[client] = new WorldUser { UserId = userId };
            }
            others = OthersInWorld(client);
        }
        Send(client, new JObject
        {
            { "cmd", "WcUserPos.join1" }, { "user_id", userId }, { "room_type", 0 }, { "room_id", 0 }, { "room_level", 0 },
            { "user_pos", user.Position }, { "user_angles", user.Angles },
        });
        foreach (var other in others)
        {
            Send(client, UserJoin(other.Value));
            Send(other.Key, UserJoin(user));
        }
    }

    private static JObject UserJoin(WorldUser user)
    {
        return new JObject { { "cmd", "WcUserPos.user_join" }, { "user_id", user.UserId }, { "current_position", user.Position }, { "rotation", user.Angles } };
    }

    /// <summary>data: [state, x, y, z, angle x, angle y, angle z].</summary>
    private void MoveInWorld(Client client, JArray data)
    {
        WorldUser user;
        KeyValuePair<Client, WorldUser>[] others;
        lock (worldUsers)
        {
            if (data == null || data.Count < 7 || !worldUsers.TryGetValue(client, out user))
            {
                return;
            }
            user.Position = new JArray(data[1], data[2], data[3]);
            user.Angles = new JArray(data[4], data[5], data[6]);
            others = OthersInWorld(client);
        }
        foreach (var other in others)
        {
            Send(other.Key, new JObject { { "cmd", "WcUserPos.move1" }, { "user_id", user.UserId }, { "data", data } });
        }
    }

    private void LeaveWorld(Client client)
    {
        WorldUser user;
        KeyValuePair<Client, WorldUser>[] others;
        lock (worldUsers)
        {
            if (!worldUsers.TryGetValue(client, out user))
            {
                return;
            }
            worldUsers.Remove(client);
            others = OthersInWorld(client);
        }
        foreach (var other in others)
        {
            Send(other.Key, new JObject { { "cmd", "WcUserPos.leave" }, { "user_id", user.UserId } });
        }
    }

    private KeyValuePair<Client, WorldUser>[] OthersInWorld(Client client)
    {
        var others = new List<KeyValuePair<Client, WorldUser>>();
        foreach (var pair in worldUsers)
        {
            if (pair.Key != client)
            {
                others.Add(pair);
            }
        }
        return others.ToArray();
    }

    /// <summary>The web API's role attribute of a user: its id and, for a name that logged in, that name.</summary>
    private string RoleAttribute(int userId)
    {
        string nickname = "user" + userId;
        lock (userIds)
        {
            foreach (var pair in userIds)
            {
                if (pair.Value == userId)
                {
                    nickname = pair.Key;
                }
            }
        }
        return new JArray(new JObject { { "id", userId }, { "nickname", nickname } }).ToString(Newtonsoft.Json.Formatting.None);
    }
}
