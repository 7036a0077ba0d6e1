// The stand-in for the game's servers: the 3D world of the game socket. Each client that has joined
// (WcUserPos.join1) is in the outdoor world (room type 0, id 0) at its last position; the others
// hear of its join (WcUserPos.user_join), its moves (WcUserPos.move1) and its leave (WcUserPos.leave,
// also when its connection closes), and a joining client hears of those already there. A user whose
// connection closed keeps its place: its next login (User.login) puts it back, told as a join. The
// web API gives each user's role attribute (User.getRoleAttribute).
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

    /// <summary>The places of the users whose connection closed in the world, by user id.</summary>
    private readonly Dictionary<int, WorldUser> keptPlaces = new Dictionary<int, WorldUser>();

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
        TellJoin(client, user, others);
    }

    /// <summary>A new login of a user whose connection closed in the world: it is back at its place.</summary>
    private void ReturnToWorld(Client client, int userId)
    {
        WorldUser user;
        KeyValuePair<Client, WorldUser>[] others;
        lock (worldUsers)
        {
            if (!keptPlaces.TryGetValue(userId, out user))
            {
                return;
            }
            keptPlaces.Remove(userId);
            worldUsers[client] = user;
            others = OthersInWorld(client);
        }
        TellJoin(client, user, others);
    }

    private void TellJoin(Client client, WorldUser user, KeyValuePair<Client, WorldUser>[] others)
    {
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

    /// <summary>keepPlace: the connection closed, and the user's next login puts it back.</summary>
    private void LeaveWorld(Client client, bool keepPlace = false)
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
            if (keepPlace)
            {
                keptPlaces[user.UserId] = user;
            }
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
