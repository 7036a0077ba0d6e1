// The stand-in for the game's servers: the chat and the friends. The socket's logged-in users
// (User.login) are known by their client. A private message (PrivateMessage.sendMessage) is kept
// and relayed to its target's clients and back to its sender (WcMessage.fromCreatePrivateMsg); a
// city message (WcCityGroupMessage.sendMessage) goes to every logged-in user
// (WcCityGroupMessage.receiveMessage); PrivateMessage.getHistory1 answers with the kept messages
// of a pair (WcPrivateMessage.historyMessage). Each user's friends are kept; a user's friends hear
// when the user comes online or goes (WcChatList.online). WcFriend.request (to a target) goes to
// the target; WcFriend.addFriend and WcFriend.rejected (the answer to a sender's request) and
// WcFriend.deleteFriend (of a target) change the friends and go to both. The web API finds a user
// by name (Friend.searchFriend: the user, or 404) and gives a user's data (User.getUserInfo).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>The logged-in users, by their client.</summary>
    private readonly Dictionary<Client, int> chatUsers = new Dictionary<Client, int>();
    /// <summary>The private messages, oldest first.</summary>
    private readonly List<JObject> privateMessages = new List<JObject>();
    private long lastChatTime;
    /// <summary>Each user's friends.</summary>
    private readonly Dictionary<int, HashSet<int>> friends = new Dictionary<int, HashSet<int>>();

    private void ChatLogin(Client client, int userId)
    {
        lock (chatUsers)
        {
            chatUsers[client] = userId;
        }
        TellFriends(userId, true);
    }

    private void ChatLogout(Client client)
    {
        int userId;
        lock (chatUsers)
        {
            if (!chatUsers.TryGetValue(client, out userId))
            {
                return;
            }
            chatUsers.Remove(client);
        }
        if (!IsOnline(userId))
        {
            TellFriends(userId, false);
        }
    }

    private void HandleChat(Client client, string cmd, JObject message)
    {
        int sender;
        lock (chatUsers)
        {
            if (!chatUsers.TryGetValue(client, out sender))
            {
                return;
            }
        }
        switch (cmd)
        {
            case "PrivateMessage.sendMessage":
                SendPrivateMessage(sender, message);
                break;
            case "PrivateMessage.getHistory1":
                SendHistory(client, sender, message);
                break;
            case "WcFriend.request":
            case "WcFriend.addFriend":
            case "WcFriend.rejected":
            case "WcFriend.deleteFriend":
                FriendMessage(sender, cmd, message);
                break;
            case "WcCityGroupMessage.sendMessage":
                JObject city = ChatMessage("WcCityGroupMessage.receiveMessage", sender, message);
                city["city_id"] = message["city_id"];
                SendToUsers(city, null);
                break;
        }
    }

    /// <summary>A chat message, its time (ms) later than any before it: the client orders a chat by time, not by arrival.</summary>
    private JObject ChatMessage(string cmd, int sender, JObject message)
    {
        long time;
        lock (privateMessages)
        {
            time = lastChatTime = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), lastChatTime + 1);
        }
        return new JObject
        {
            { "cmd", cmd }, { "client_id", message["client_id"] }, { "sender_id", sender }, { "type", message["type"] ?? 0 },
            { "message", message["message"] },
            { "time", (time / 1000.0).ToString("R", CultureInfo.InvariantCulture) },
        };
    }

    private void SendPrivateMessage(int sender, JObject message)
    {
        int target = (int?)message["target"] ?? 0;
        JObject relayed;
        lock (privateMessages)
        {
            relayed = ChatMessage("WcMessage.fromCreatePrivateMsg", sender, message);
            relayed["target"] = target;
            privateMessages.Add(relayed);
        }
        SendToUsers(relayed, new[] { sender, target });
    }

    /// <summary>The newest "number" messages between the user and friend_id before before_time (0: the newest), oldest first.</summary>
    private void SendHistory(Client client, int user, JObject message)
    {
        int partner = (int?)message["friend_id"] ?? 0;
        int number = (int?)message["number"] ?? 0;
        double before = (double?)message["before_time"] ?? 0;
        List<JObject> page;
        lock (privateMessages)
        {
            page = privateMessages.Where(m =>
                ((int)m["sender_id"] == user && (int)m["target"] == partner || (int)m["sender_id"] == partner && (int)m["target"] == user)
                && (before <= 0 || double.Parse((string)m["time"], CultureInfo.InvariantCulture) < before)).ToList();
        }
        var list = new JArray(page.Skip(Math.Max(0, page.Count - number)).Select(m => new JObject
        {
            { "id", m["client_id"] }, { "sender", m["sender_id"] }, { "target", m["target"] }, { "type", m["type"] },
            { "message", m["message"] }, { "client_id", m["client_id"] }, { "time", double.Parse((string)m["time"], CultureInfo.InvariantCulture) },
        }));
        Send(client, new JObject { { "cmd", "WcPrivateMessage.historyMessage" }, { "list", list } });
    }

    /// <summary>Sends to the clients of these users (null: of every logged-in user).</summary>
    private void SendToUsers(JObject message, int[] users)
    {
        List<Client> to;
        lock (chatUsers)
        {
            to = chatUsers.Where(p => users == null || users.Contains(p.Value)).Select(p => p.Key).ToList();
        }
        foreach (Client client in to)
        {
            Send(client, message);
        }
    }

    private bool IsOnline(int userId)
    {
        lock (chatUsers)
        {
            return chatUsers.ContainsValue(userId);
        }
    }

    private HashSet<int> FriendsOf(int userId)
    {
        lock (friends)
        {
            HashSet<int> set;
            if (!friends.TryGetValue(userId, out set))
            {
                set = friends[userId] = new HashSet<int>();
            }
            return new HashSet<int>(set);
        }
    }

    private void TellFriends(int userId, bool online)
    {
        SendToUsers(new JObject { { "cmd", "WcChatList.online" }, { "id", userId }, { "isOnline", online } }, FriendsOf(userId).ToArray());
    }

    private void FriendMessage(int from, string cmd, JObject message)
    {
        // A request and a deletion name their target; an answer names the request's sender.
        bool answer = cmd == "WcFriend.addFriend" || cmd == "WcFriend.rejected";
        int other = (int?)message[answer ? "sender" : "target"] ?? 0;
        int sender = answer ? other : from;
        int target = answer ? from : other;
        if (cmd == "WcFriend.addFriend" || cmd == "WcFriend.deleteFriend")
        {
            lock (friends)
            {
                FriendsOf(sender);
                FriendsOf(target);
                if (cmd == "WcFriend.addFriend")
                {
                    friends[sender].Add(target);
                    friends[target].Add(sender);
                }
                else
                {
                    friends[sender].Remove(target);
                    friends[target].Remove(sender);
                }
            }
        }
        var request = new JObject
        {
            { "cmd", cmd }, { "sender", sender }, { "target", target }, { "sender_name", UserName(sender) }, { "target_name", UserName(target) },
            { "sender_online", IsOnline(sender) ? 1 : 0 }, { "target_online", IsOnline(target) ? 1 : 0 },
            { "time", DateTimeOffset.UtcNow.ToUnixTimeSeconds() },
        };
        SendToUsers(request, cmd == "WcFriend.request" ? new[] { target } : new[] { sender, target });
    }

    private string FriendApiReply(string cmd, string json)
    {
        if (cmd == "Friend.searchFriend")
        {
            string name = (string)JObject.Parse(json)["name"] ?? "";
            int id;
            lock (userIds)
            {
                if (!userIds.TryGetValue(name, out id))
                {
                    return "404";
                }
            }
            return UserInfo(id);
        }
        if (cmd == "User.getUserInfo")
        {
            return UserInfo((int?)JObject.Parse(json)["uid"] ?? 0);
        }
        return null;
    }

    /// <summary>A user's data as the friend calls give it: id, nickname and whether online.</summary>
    private string UserInfo(int id)
    {
        return new JObject { { "id", id }, { "nickname", UserName(id) }, { "online", IsOnline(id) } }.ToString(Newtonsoft.Json.Formatting.None);
    }

    /// <summary>The name a user logged in with on the web API, else "user&lt;id&gt;".</summary>
    private string UserName(int userId)
    {
        return (string)JArray.Parse(RoleAttribute(userId))[0]["nickname"];
    }
}
