// The stand-in for the game's servers (the web API, the resource download server, the game socket),
// for local runs and tests. This part: the command line.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>Then from stdin: a JSON line is sent to every socket client, "drop" closes every
    /// connection, "quit" or EOF stops.</summary>
    public static int Main(string[] args)
    {
        int httpPort = 8080;
        int socketPort = 6666;
        int udpPort = 0;
        string files = null;
        string settings = null;
        bool ok = true;
        for (int i = 0; i < args.Length && ok; i += 2)
        {
            switch (i + 1 < args.Length ? args[i] : "")
            {
                case "--http-port":
                    ok = int.TryParse(args[i + 1], out httpPort);
                    break;
                case "--socket-port":
                    ok = int.TryParse(args[i + 1], out socketPort);
                    break;
                case "--udp-port":
                    ok = int.TryParse(args[i + 1], out udpPort);
                    break;
                case "--files":
                    files = args[i + 1];
                    break;
                case "--settings":
                    settings = args[i + 1];
                    break;
                default:
                    ok = false;
                    break;
            }
        }
        if (!ok)
        {
            Console.Error.WriteLine("usage: mono GameServer.exe [--http-port N] [--socket-port N] [--udp-port N] [--files DIR] [--settings FILE]");
            return 2;
        }
        GameServer server = new GameServer(httpPort, socketPort, files, settings) { Output = Console.WriteLine, UdpPort = udpPort };
        server.Start();
        Console.WriteLine("GameServer: http://127.0.0.1:" + server.HttpPort + "/ socket 127.0.0.1:" + server.SocketPort + " udp 127.0.0.1:" + server.UdpPort + " files " + (files ?? "(none)"));
        for (string line = Console.ReadLine(); line != null && line.Trim() != "quit"; line = Console.ReadLine())
        {
            line = line.Trim();
            if (line == "drop")
            {
                server.DropAll();
            }
            else if (line.Length > 0)
            {
                try
                {
                    JToken.Parse(line);
                    server.SendToAll(line);
                    Console.WriteLine("sent: " + line);
                }
                catch (JsonException)
                {
                    Console.WriteLine("not JSON, not sent: " + line);
                }
            }
        }
        server.Stop();
        return 0;
    }
}
