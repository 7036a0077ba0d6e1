// The stand-in for the game's servers (the web API, the resource download server, the game socket),
// for local runs and tests. This part: start and stop, the log, and the game socket.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>HTTP and TCP on 127.0.0.1 only. Port 0 picks a free port; HttpPort and SocketPort hold the ports in use.</summary>
public partial class GameServer
{
    public const int MaxFrameLength = 16 * 1024 * 1024;
    public const string UserConnect = "{\"cmd\":\"User.connect\"}";

    public int HttpPort { get; private set; }
    public int SocketPort { get; private set; }
    public string FilesDir { get; private set; }

    /// <summary>Every socket payload received (as text, a heartbeat as "&lt;heartbeat&gt;") and every web API
    /// cmd, in order. Lock it to read it while the server runs, or call ReceivedSnapshot().</summary>
    public List<string> Received { get; } = new List<string>();

    /// <summary>Reply text by web API cmd, from the settings' "replies", which a test may change. Lock it while the server runs.</summary>
    public Dictionary<string, string> ApiReplies { get; } = new Dictionary<string, string>();

    /// <summary>When false, numbered socket messages get no "d.r" acknowledgement.</summary>
    public bool AckMessages { get; set; } = true;

    /// <summary>Gets one line for each thing received; null keeps quiet.</summary>
    public Action<string> Output { get; set; }

    private class Client
    {
        public int Id;
        public TcpClient Tcp;
        public Stream Stream;
        public readonly object SendLock = new object();
    }

    private readonly List<Client> clients = new List<Client>();
    private TcpListener socketListener;
    private volatile bool running;
    private int nextClientId;

    /// <summary>settingsFile: the replies of a run (see server.json); null takes server.json beside the program.</summary>
    public GameServer(int httpPort, int socketPort, string filesDir, string settingsFile = null)
    {
        HttpPort = httpPort;
        SocketPort = socketPort;
        FilesDir = filesDir;
        LoadSettings(settingsFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.json"));
    }

    public void Start()
    {
        running = true;
        socketListener = new TcpListener(IPAddress.Loopback, SocketPort);
        socketListener.Start();
        SocketPort = ((IPEndPoint)socketListener.LocalEndpoint).Port;
        new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer socket" }.Start();
        StartHttp();
        StartUdp();
    }

    public void Stop()
    {
        running = false;
        httpListener?.Close();
        socketListener?.Stop();
        udp?.Close();
        DropAll();
    }

    public string[] ReceivedSnapshot()
    {
        lock (Received)
        {
            return Received.ToArray();
        }
    }

    private void Log(string received, string line)
    {
        if (received != null)
        {
            lock (Received)
            {
                Received.Add(received);
            }
        }
        Output?.Invoke(line);
    }

    /// <summary>Sends one frame holding this text to every connected socket client.</summary>
    public void SendToAll(string json)
    {
        byte[] payload = Encoding.UTF8.GetBytes(json);
        foreach (Client client in ClientList())
        {
            Send(client, payload);
        }
    }

    /// <summary>Closes every socket client's connection.</summary>
    public void DropAll()
    {
        foreach (Client client in ClientList())
        {
            Close(client);
        }
    }

    private Client[] ClientList()
    {
        lock (clients)
        {
            return clients.ToArray();
        }
    }

    private void AcceptLoop()
    {
        while (running)
        {
            Client client;
            try
            {
                client = new Client { Id = Interlocked.Increment(ref nextClientId), Tcp = socketListener.AcceptTcpClient() };
            }
            catch (Exception)
            {
                break;
            }
            client.Tcp.NoDelay = true;
            lock (clients)
            {
                clients.Add(client);
            }
            Log(null, "socket #" + client.Id + " connected from " + client.Tcp.Client.RemoteEndPoint);
            new Thread(() => ReadLoop(client)) { IsBackground = true, Name = "GameServer client " + client.Id }.Start();
        }
    }

    /// <summary>Reads frames: an int32 length (little-endian, as the client's BitConverter), then the payload.</summary>
    private void ReadLoop(Client client)
    {
        try
        {
            Stream stream = client.Stream = client.Tcp.GetStream();
            if (IsWebSocket(client.Tcp.Client))
            {
                stream = client.Stream = WebSocketStream.Accept(stream);
                Log(null, "socket #" + client.Id + " is a WebSocket");
            }
            Send(client, Encoding.UTF8.GetBytes(UserConnect));
            byte[] head = new byte[4];
            while (running && ReadFully(stream, head))
            {
                int length = BitConverter.ToInt32(head, 0);
                if (length < 0 || length > MaxFrameLength)
                {
                    Log(null, "socket #" + client.Id + " bad frame length " + length + ", closing");
                    break;
                }
                byte[] payload = new byte[length];
                if (!ReadFully(stream, payload))
                {
                    break;
                }
                Handle(client, payload);
            }
        }
        catch (Exception e)
        {
            if (running && !(e is IOException) && !(e is ObjectDisposedException))
            {
                Log(null, "socket #" + client.Id + " error: " + e);
            }
        }
        Close(client);
    }

    /// <summary>A WebSocket client starts with its handshake ("GET ") within 1.5 s; a plain client waits for User.connect.</summary>
    private static bool IsWebSocket(Socket socket)
    {
        byte[] start = new byte[4];
        return socket.Poll(1500000, SelectMode.SelectRead) && socket.Receive(start, SocketFlags.Peek) == 4 && Encoding.ASCII.GetString(start) == "GET ";
    }

    private static bool ReadFully(Stream stream, byte[] buffer)
    {
        int read = 0;
        for (int n = 1; read < buffer.Length && n > 0; read += n)
        {
            n = stream.Read(buffer, read, buffer.Length - read);
        }
        return read == buffer.Length;
    }

    private void Handle(Client client, byte[] payload)
    {
        if (payload.Length == 1)
        {
            Log("<heartbeat>", "socket #" + client.Id + " <heartbeat>");
            Send(client, new byte[] { (byte)'1' });
            return;
        }
        string text = Encoding.UTF8.GetString(payload);
        bool ack = AckMessages;
        Log(text, "socket #" + client.Id + " " + text);
        JObject message;
        try
        {
            message = JObject.Parse(text);
        }
        catch (JsonException)
        {
            return;
        }
        JToken count = message["_c"];
        JToken cmd = message["cmd"];
        string name = cmd != null && cmd.Type == JTokenType.String ? (string)cmd : "";
        if (ack && name != "d.r" && count != null && count.Type == JTokenType.Integer && (long)count >= 0)
        {
            Send(client, new JObject { { "cmd", "d.r" }, { "_c", count } });
        }
        switch (name)
        {
            case "Server.ping":
                // ServerHostManager counts a reply whose payload is exactly "[1]".
                Send(client, Encoding.UTF8.GetBytes("[1]"));
                break;
            case "Server.ping1":
                Send(client, new JObject { { "cmd", "Server.ping1" } });
                break;
            case "User.login":
                JToken id = message["id"] ?? 0;
                Send(client, new JObject { { "cmd", "User.login" }, { "online", new JArray(id) }, { "online_group", new JArray() } });
                ChatLogin(client, (int)id);
                ReturnToWorld(client, (int)id);
                break;
            default:
                HandleWorld(client, name, message);
                HandleChat(client, name, message);
                HandleShop(client, name, message);
                HandleTrivia(client, name, message);
                HandleEdu(client, name, message);
                HandleRacing(client, name, message);
                HandleVendors(client, name, message);
                HandleMap(client, name, message);
                HandleCtf(client, name, message);
                HandleBattleRoyale(client, name, message);
                break;
        }
    }

    private void Send(Client client, JObject message)
    {
        Send(client, Encoding.UTF8.GetBytes(message.ToString(Formatting.None)));
    }

    private void Send(Client client, byte[] payload)
    {
        byte[] frame = new byte[4 + payload.Length];
        BitConverter.GetBytes(payload.Length).CopyTo(frame, 0);
        payload.CopyTo(frame, 4);
        try
        {
            lock (client.SendLock)
            {
                client.Stream.Write(frame, 0, frame.Length);
            }
        }
        catch (Exception)
        {
            Close(client);
        }
    }

    private void Close(Client client)
    {
        bool removed;
        lock (clients)
        {
            removed = clients.Remove(client);
        }
        if (removed)
        {
            LeaveWorld(client, true);
            ChatLogout(client);
            LeaveCtf(client);
            LeaveMelee(client);
            client.Tcp.Close();
            Log(null, "socket #" + client.Id + " closed");
        }
    }
}
