using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using SocktProtocol.Chat3D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Another user's program, as the server stand-in sees it: a socket logged in with a user id.</summary>
public sealed class ChatPeer : IDisposable
{
    readonly TcpClient tcp = new TcpClient();
    readonly Stream stream;
    public readonly List<string> received = new List<string>();

    public ChatPeer(int port, int userId)
    {
        tcp.NoDelay = true;
        tcp.Connect("127.0.0.1", port);
        stream = tcp.GetStream();
        Send("{\"cmd\":\"User.login\",\"id\":" + userId + "}");
    }

    public void Send(string json)
    {
        // Each frame is a 4-byte length from BitConverter, in the machine's byte order, followed
        // by the UTF-8 JSON payload.
        byte[] payload = Encoding.UTF8.GetBytes(json);
        stream.Write(BitConverter.GetBytes(payload.Length), 0, 4);
        stream.Write(payload, 0, payload.Length);
    }

    /// <summary>Reads messages until one holds every text.</summary>
    public string WaitFor(params string[] texts)
    {
        // Every read waits at most 10 seconds, so a message that never comes ends in an
        // IOException instead of a hang.
        tcp.ReceiveTimeout = 10000;
        while (true)
        {
            byte[] length = Read(4);
            string text = Encoding.UTF8.GetString(Read(BitConverter.ToInt32(length, 0)));
            received.Add(text);
            // Every message read is kept in received, matching or not. With no texts given, the
            // first message read is returned.
            if (Array.TrueForAll(texts, text.Contains))
            {
                return text;
            }
        }
    }

    /// <summary>
    /// Reads exactly count bytes. Stream.Read can return fewer bytes than asked for, hence the
    /// loop; a read of 0 means the other end closed, which fails the test.
    /// </summary>
    byte[] Read(int count)
    {
        byte[] buffer = new byte[count];
        for (int read = 0; read < count;)
        {
            int n = stream.Read(buffer, read, count - read);
            Assert.True(n > 0, "connection closed");
            read += n;
        }
        return buffer;
    }

    public void Dispose()
    {
        tcp.Close();
    }
}

/// <summary>The chat in the 3D world: private messages through the server stand-in's relay.</summary>
public class ChatTests : IClassFixture<WorldFixture>, IDisposable
{
    readonly WorldFixture app;

    public ChatTests(WorldFixture app)
    {
        this.app = app;
    }

    /// <summary>
    /// xUnit calls this after each test, so the SQLite database is closed and the recent-message
    /// proxy is emptied between tests.
    /// </summary>
    public void Dispose()
    {
        SQLiteAccess.getInstance().CloseDB();
        ChatMessageProxyV2.Clear();
    }

    /// <summary>
    /// Returns the texts set by the callback before GetHistroyRecordMessage returns, or null if it
    /// has not called back by then.
    /// </summary>
    static List<string> History(int partner, int limit, double before)
    {
        List<string> texts = null;
        DataPool.GetHistroyRecordMessage(partner, limit, before, (list, time) => texts = list.ConvertAll(m => m.message));
        return texts;
    }

    [Fact]
    public void APrivateMessageReachesItsTargetAndTheAnswerIsKeptInTheHistory()
    {
        using (var bob = new ChatPeer(app.server.SocketPort, 8))
        {
            // Waits until a message mentioning User.login arrives before the program sends
            // anything to user 8.
            bob.WaitFor("User.login");
            SocketManager.Instance.SendNetworkMessage(new SendChatMessage { target = 8, message = "hi bob", client_id = "m1" });
            bob.WaitFor("WcMessage.fromCreatePrivateMsg", "\"sender_id\":" + SocketFixture.UserId, "hi bob");

            bob.Send("{\"cmd\":\"PrivateMessage.sendMessage\",\"target\":" + SocketFixture.UserId + ",\"message\":\"hi alice\",\"client_id\":\"m2\"}");
            // Both the sent and the received message end up in the history for partner 8, oldest
            // first.
            app.RunUntil(() => History(8, 10, 0).Count == 2, 10);
            Assert.Equal(new[] { "hi bob", "hi alice" }, History(8, 10, 0));
        }
    }

    static string Tip()
    {
        return UIManager.Instance.GetObject<Text>(PanelEnum.TipText, "Txt_Tip").text;
    }

    [Fact]
    public void AFriendIsAddedGoesOfflineComesOnlineIsRejectedAndDeleted()
    {
        Friend3DManager.Instance.OpenFriendList();
        using (var bob = new ChatPeer(app.server.SocketPort, 8))
        {
            bob.WaitFor("User.login");
            bob.Send("{\"cmd\":\"WcFriend.request\",\"target\":" + SocketFixture.UserId + "}");
            app.RunUntil(() => Friend3DManager.Instance.friendlist.requests.Count == 1, 10);
            // The incoming request shows the marker on the main panel before it is answered.
            Assert.True(UIManager.Instance.GetGameObject(PanelEnum.MainPlane, "Image_friend").activeSelf);
            SocketManager.Instance.SendNetworkMessage(new SocktProtocol.FriendRequest { cmd = "WcFriend.addFriend", sender = 8, target = SocketFixture.UserId });
            app.RunUntil(() => DataPool.GetFriendData(8) != null, 10);
            Assert.True(DataPool.GetFriendData(8).online);
            Assert.Equal("user8 is your friend now.", Tip());
        }
        // Leaving the using block closes bob's socket, which the program sees as user 8 going
        // offline.
        app.RunUntil(() => !DataPool.GetFriendData(8).online, 10);
        Assert.Equal("user8 is offline.", Tip());

        using (var bob = new ChatPeer(app.server.SocketPort, 8))
        {
            // A new connection with the same id brings the existing friend back online.
            app.RunUntil(() => DataPool.GetFriendData(8).online, 10);
            Assert.Equal("user8 is online.", Tip());
            SocketManager.Instance.SendNetworkMessage(new SocktProtocol.FriendRequest { cmd = "WcFriend.rejected", sender = 8, target = SocketFixture.UserId });
            app.RunUntil(() => Tip() == "You did not accept user8's friend request.", 10);
            bob.Send("{\"cmd\":\"WcFriend.deleteFriend\",\"target\":" + SocketFixture.UserId + "}");
            app.RunUntil(() => DataPool.GetFriendData(8) == null, 10);
            Assert.Equal("user8 is no longer your friend.", Tip());
        }
        Friend3DManager.Instance.friendlist.Close();
    }

    [Fact]
    public void AFriendSearchShowsTheUserOrThatNoneHasTheName()
    {
        Friend3DManager.Instance.OpenAddList();
        Player.Run(1, 10);
        var input = UIManager.Instance.GetObject<CustomUI.CustomInputField>(PanelEnum.FindFriends, "Input_Search");
        input.text = "nobody";
        // An empty reply (a failed request) ends the search, so the next one is sent.
        lock (app.server.ApiReplies)
        {
            app.server.ApiReplies["Friend.searchFriend"] = "";
        }
        UIManager.Instance.GetObject<Button>(PanelEnum.FindFriends, "Btn_Searchadd").onClick.Invoke();
        var loading = UIManager.Instance.GetObject<Transform>(PanelEnum.FindFriends, "Loading").gameObject;
        app.RunUntil(() => !loading.activeSelf, 10);
        lock (app.server.ApiReplies)
        {
            app.server.ApiReplies.Remove("Friend.searchFriend");
        }
        UIManager.Instance.GetObject<Button>(PanelEnum.FindFriends, "Btn_Searchadd").onClick.Invoke();
        var error = UIManager.Instance.GetObject<Text>(PanelEnum.FindFriends, "Txt_Error");
        app.RunUntil(() => error.text != "", 10);
        Assert.Equal("No user has this name.", error.text);

        string login = null;
        PhpManager.main.Login("dave", "pw", reply => login = reply);
        app.RunUntil(() => login != null, 10);
        input.text = "dave";
        UIManager.Instance.GetObject<Button>(PanelEnum.FindFriends, "Btn_Searchadd").onClick.Invoke();
        var result = UIManager.Instance.GetObject<Button>(PanelEnum.FindFriends, "SearchResult");
        app.RunUntil(() => result.gameObject.activeSelf, 10);
        Assert.Equal("dave", UIManager.Instance.GetObject<Text>(PanelEnum.FindFriends, "Txt_Name").text);
        result.onClick.Invoke();
        Assert.Equal((int)Newtonsoft.Json.Linq.JObject.Parse(login)["id"], Friend3DManager.Instance.profile.userId);
        Friend3DManager.Instance.profile.Close();
    }

    [Fact]
    public void TheHistoryShowsTheNewestPageThenOlderOnesWithEmoticonAndVoiceRows()
    {
        using (var carol = new ChatPeer(app.server.SocketPort, 9))
        {
            carol.WaitFor("User.login");
            // Messages a few milliseconds apart: the history pages by time.
            for (int i = 0; i < 12; i++)
            {
                // Message 0 is type 1 with the text 1, message 1 is type 2 with 3^ and a URL, and
                // the rest are plain m2 to m11.
                string message = i == 0 ? "\"type\":1,\"message\":\"1\"" : i == 1 ? "\"type\":2,\"message\":\"3^http://127.0.0.1:1/v.mp3\"" : "\"message\":\"m" + i + "\"";
                carol.Send("{\"cmd\":\"PrivateMessage.sendMessage\",\"target\":" + SocketFixture.UserId + "," + message + ",\"client_id\":\"c" + i + "\"}");
                // The 5 ms pause gives each message a different time.
                System.Threading.Thread.Sleep(5);
            }
            app.RunUntil(() => History(9, 20, 0).Count == 12, 10);
        }
        Friend3DManager.Instance.OpenHistroy(9);
        Transform rows = UIManager.Instance.GetObject<Transform>(PanelEnum.ChatHistory, "histroyLayout");
        // The first page holds the ten newest messages, oldest at the top: m2 to m11.
        Assert.Equal(10, rows.childCount);
        Assert.Equal("m2", rows.GetChild(0).GetComponent<MessageItem>().str.text.text);
        Assert.Equal("m11", rows.GetChild(9).GetComponent<MessageItem>().str.text.text);

        // Moving the layout down to -200 loads the older page above, giving 12 rows with message 0
        // first.
        UIManager.Instance.GetObject<RectTransform>(PanelEnum.ChatHistory, "histroyLayout").anchoredPosition = new Vector2(0, -200);
        app.RunUntil(() => rows.childCount == 12, 10);
        MessageItem emoticon = rows.GetChild(0).GetComponent<MessageItem>();
        Assert.True(emoticon.shortcut.gameObject.activeSelf);
        Assert.Equal("Thank you!", emoticon.shortcut.txtEn.text);
        MessageItem voice = rows.GetChild(1).GetComponent<MessageItem>();
        Assert.True(voice.voice.gameObject.activeSelf);
        // The test expects the voice row's length text 3" from the 3 before the caret.
        Assert.Equal("3\"", voice.voice.txtLength.text);
        UIManager.Instance.GetObject<Button>(PanelEnum.ChatHistory, "Btn_Closehistroy").onClick.Invoke();
    }

    [Fact]
    public void TheRecentChatsOpenAConversationWithItsHistoryAndItsNewMessages()
    {
        using (var dan = new ChatPeer(app.server.SocketPort, 10))
        {
            dan.WaitFor("User.login");
            // The program reads its socket's messages on worker threads, so the next one waits for this one.
            dan.Send("{\"cmd\":\"PrivateMessage.sendMessage\",\"target\":" + SocketFixture.UserId + ",\"message\":\"d1\",\"client_id\":\"d1\"}");
            app.RunUntil(() => ChatMessageProxyV2.Instance.GetMsgRecentlyList().Exists(m => m.message == "d1"), 10);
            dan.Send("{\"cmd\":\"PrivateMessage.sendMessage\",\"target\":" + SocketFixture.UserId + ",\"message\":\"d2\",\"client_id\":\"d2\"}");
            app.RunUntil(() => ChatMessageProxyV2.Instance.GetMsgRecentlyList().Exists(m => m.message == "d2"), 10);

            GameObject phone = UIManager.Instance.LoadPlane(PanelEnum.PhoneChat, LayerEnum.CentreLayer, false);
            var directory = phone.transform.Find("Directory/List").GetComponent<LoopVerticalScrollRect>();
            app.RunUntil(() => directory.Cells.Count == 1, 10);
            // Both messages from user 10 are unread, so the single conversation shows 2.
            Assert.Equal("2", directory.Cells[0].Find("Txt_Unread").GetComponent<Text>().text);
            directory.Cells[0].GetComponent<Button>().onClick.Invoke();

            var view = phone.transform.Find("ChatView/List").GetComponent<LoopVerticalScrollRect>();
            Assert.True(phone.transform.Find("ChatView").gameObject.activeSelf);
            // The conversation's title is the partner's id, 10.
            Assert.Equal("10", UIManager.Instance.GetObject<Text>(PanelEnum.PhoneChat, "txtTitle").text);
            app.RunUntil(() => view.Cells.Count == 2, 10);
            Assert.Equal("d1", view.Cells[0].Find("Txt_Message").GetComponent<Text>().text);
            // Opening the conversation clears its unread count.
            app.RunUntil(() => directory.Cells[0].Find("Txt_Unread").GetComponent<Text>().text == "", 10);

            dan.Send("{\"cmd\":\"PrivateMessage.sendMessage\",\"target\":" + SocketFixture.UserId + ",\"message\":\"d3\",\"client_id\":\"d3\"}");
            // A message arriving while the conversation is open is added as its third row.
            app.RunUntil(() => view.Cells.Count == 3, 10);
            Assert.Equal("d3", view.Cells[2].Find("Txt_Message").GetComponent<Text>().text);
            UIManager.Instance.DestroyPlane(PanelEnum.PhoneChat, false);
        }
    }
}
