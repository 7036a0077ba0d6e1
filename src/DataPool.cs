using System.Collections.Generic;
using CharacterSpace;
using SocktProtocol.Chat3D;

/// <summary>
/// Values kept while the app runs, such as where a window's scroll bar was when it closed; the
/// user's friends and the users seen; and the private chat history, kept in the user's chat
/// database (SQLiteAccess), one table per partner.
/// </summary>
public static class DataPool
{
    private static readonly Dictionary<string, float> windowsRecords = new Dictionary<string, float>();
    private static readonly List<FriendDataModel> friendDataList = new List<FriendDataModel>();
    private static readonly Dictionary<int, RoleAttribute> userPool = new Dictionary<int, RoleAttribute>();

    /// <summary>The version of the chat database's file (ZenretecChatDB_&lt;version&gt;_&lt;user&gt;.db).</summary>
    public const int ChatDatabaseVersion = 1;

    /// <summary>The user's friends.</summary>
    public static List<FriendDataModel> GetFriendDataList()
    {
        return friendDataList;
    }

    public static FriendDataModel GetFriendData(int id)
    {
        return friendDataList.Find(f => f.id == id);
    }

    /// <summary>Adds a friend, in place of the one of the same id.</summary>
    public static void AddFriendData(FriendDataModel data)
    {
        DeleteFriend(data.id);
        friendDataList.Add(data);
    }

    public static void DeleteFriend(int id)
    {
        friendDataList.RemoveAll(f => f.id == id);
    }

    public static void SetFriendOnline(int id, bool online)
    {
        FriendDataModel friend = GetFriendData(id);
        if (friend != null)
        {
            friend.online = online;
        }
    }

    public static RoleAttribute GetOneInUserPool(int id)
    {
        RoleAttribute user;
        userPool.TryGetValue(id, out user);
        return user;
    }

    public static void AddUserToPool(RoleAttribute user)
    {
        userPool[user.id] = user;
    }

    public static void AddWindowsRecord(PanelEnum panel, string key, float value)
    {
        windowsRecords[panel + "." + key] = value;
    }

    /// <summary>False when the window has no record under the key.</summary>
    public static bool GetWindowsRecord(out float value, string key, PanelEnum panel)
    {
        return windowsRecords.TryGetValue(panel + "." + key, out value);
    }

    /// <summary>A message of the private chat with partner, kept in the chat database.</summary>
    public static void AddHistroyData(ReceiveChatMessage msg, int partner)
    {
        SQLiteAccess db = ChatDatabase();
        string table = "chat_" + partner;
        db.CreateTable(table, new ChatHistoryRow(), new[] { "time" });
        db.InsertData(table, ChatHistoryRow.From(msg));
    }

    /// <summary>
    /// The private chat with uid: the newest limit messages before beforeTime (0: the newest of
    /// all), oldest first (messages of the same time in the order they came), with the server's time.
    /// </summary>
    public static void GetHistroyRecordMessage(int uid, int limit, double beforeTime, System.Action<List<ReceiveChatMessage>, double> callback)
    {
        List<ReceiveChatMessage> page = new List<ReceiveChatMessage>();
        foreach (ChatHistoryRow row in ChatDatabase().ReadAll<ChatHistoryRow>("chat_" + uid, new ChatHistoryRow(), "time desc, rowid", true))
        {
            if (page.Count < limit && (beforeTime == 0 || row.time < beforeTime))
            {
                page.Insert(0, row.ToMessage());
            }
        }
        callback(page, TimeTool.GetLocalServerTime());
    }

    /// <summary>The current user's chat database, opened on first use.</summary>
    private static SQLiteAccess ChatDatabase()
    {
        int me = UserManager.current.ID;
        if (!SQLiteAccess.woogichatDBFilePath.EndsWith("ZenretecChatDB_" + ChatDatabaseVersion + "_" + me + ".db"))
        {
            SQLiteAccess.getInstance().CloseDB();
            SQLiteAccess.getInstance().InitSqlite(me, ChatDatabaseVersion);
        }
        return SQLiteAccess.getInstance();
    }

    /// <summary>A row of a private chat's table.</summary>
    private class ChatHistoryRow : SQLiteParentClass
    {
        public string client_id;
        public int sender_id;
        public int target;
        public int type;
        public string message;
        public double time;
        public int senderType;

        public static ChatHistoryRow From(ReceiveChatMessage msg)
        {
            double time;
            double.TryParse(msg.time, out time);
            return new ChatHistoryRow
            {
                client_id = msg.client_id, sender_id = msg.sender_id, target = msg.target, type = (int)msg.type,
                message = msg.message, time = time, senderType = (int)msg.senderType,
            };
        }

        public ReceiveChatMessage ToMessage()
        {
            return new ReceiveChatMessage
            {
                client_id = client_id, sender_id = sender_id, target = target, type = (ChatMessageType)type,
                message = message, time = time.ToString("R"), senderType = (MessageSenderType)senderType,
            };
        }

        public override SQLiteParentClass AssignValue(string[] values)
        {
            return new ChatHistoryRow
            {
                client_id = values[0], sender_id = int.Parse(values[1]), target = int.Parse(values[2]), type = int.Parse(values[3]),
                message = values[4], time = double.Parse(values[5]), senderType = int.Parse(values[6]),
            };
        }
    }
}
