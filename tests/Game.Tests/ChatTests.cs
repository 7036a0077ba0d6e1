using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using SocktProtocol.Chat3D;
using Xunit;

/// <summary>Another user's program, as the server stand-in sees it: a socket logged in with a user id.</summary>
public sealed class ChatPeer : IDisposable
{
    readonly TcpClient tcp = new TcpClient();
    readonly Stream stream;
    public readonly List<string> received = new List<string>();

    public ChatPeer(int port, int userId)
    {
        tcp.Connect("127.0.0.1", port);
        stream = tcp.GetStream();
        Send("{\"cmd\":\"User.login\",\"id\":" + userId + "}");
    }

    public void Send(string json)
    {
        byte[] payload = Encoding.UTF8.GetBytes(json);
        stream.Write(BitConverter.GetBytes(payload.Length), 0, 4);
        stream.Write(payload, 0, payload.Length);
    }

    /// <summary>Reads messages until one holds every text.</summary>
    public string WaitFor(params string[] texts)
    {
        tcp.ReceiveTimeout = 10000;
        while (true)
        {
            byte[] length = Read(4);
            string text = Encoding.UTF8.GetString(Read(BitConverter.ToInt32(length, 0)));
            received.Add(text);
            if (Array.TrueForAll(texts, text.Contains))
            {
                return text;
            }
        }
    }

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

    public void Dispose()
    {
        SQLiteAccess.getInstance().CloseDB();
        ChatMessageProxyV2.Clear();
    }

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
            bob.WaitFor("User.login");
            SocketManager.Instance.SendNetworkMessage(new SendChatMessage { target = 8, message = "hi bob", client_id = "m1" });
            bob.WaitFor("WcMessage.fromCreatePrivateMsg", "\"sender_id\":7", "hi bob");

            bob.Send("{\"cmd\":\"PrivateMessage.sendMessage\",\"target\":7,\"message\":\"hi alice\",\"client_id\":\"m2\"}");
            app.RunUntil(() => History(8, 10, 0).Count == 2, 10);
            Assert.Equal(new[] { "hi bob", "hi alice" }, History(8, 10, 0));
        }
    }
}
