// The stand-in for the game's servers (the web API, the resource download server, the game socket),
// for local runs and tests. This part: HTTP, i.e. the web API (cgi1.php) and the files to download,
// one by one or several joined (the web API's AppDownload.assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    public const string ResourceConfigPath = "client/WCR_126/ResourceConfig_win_stable.json";

    private HttpListener httpListener;

    /// <summary>The settings' "version": the reply to Server.getVersion, without its res_md5.</summary>
    public JObject Version { get; set; }

    /// <summary>A run's settings: "replies" (the reply text by cmd) and "version".</summary>
    private void LoadSettings(string file)
    {
        JObject settings = JObject.Parse(File.ReadAllText(file));
        foreach (JProperty reply in ((JObject)settings["replies"] ?? new JObject()).Properties())
        {
            ApiReplies[reply.Name] = (string)reply.Value;
        }
        Version = (JObject)settings["version"];
        shop = (JObject)settings["shop"] ?? shop;
        balloon = (JObject)settings["balloon"] ?? balloon;
        mapModels = (JArray)settings["models"] ?? mapModels;
        ctf = (JObject)settings["ctf"] ?? ctf;
        battleRoyale = (JObject)settings["battleRoyale"] ?? battleRoyale;
        ScheduleMelee(settings["melee"] as JObject);
    }

    private void StartHttp()
    {
        if (HttpPort == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            HttpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        httpListener = new HttpListener();
        httpListener.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
        httpListener.Start();
        new Thread(HttpLoop) { IsBackground = true, Name = "GameServer http" }.Start();
    }

    private void HttpLoop()
    {
        while (running)
        {
            try
            {
                HttpListenerContext context = httpListener.GetContext();
                new Thread(() => Serve(context)) { IsBackground = true, Name = "GameServer http request" }.Start();
            }
            catch (Exception)
            {
                break;
            }
        }
    }

    private void Serve(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        try
        {
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("cgi1.php") && request.QueryString["cmd"] == "AppDownload.assets")
            {
                ServeJoined(context);
            }
            else if (request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("cgi1.php"))
            {
                ServeApi(context);
            }
            else if (request.HttpMethod == "GET" || request.HttpMethod == "HEAD")
            {
                ServeFile(context);
            }
            else
            {
                WriteText(context.Response, 405, "method not allowed");
            }
            context.Response.Close();
        }
        catch (Exception e)
        {
            Log(null, "http " + request.HttpMethod + " " + request.Url.AbsolutePath + " error: " + e.Message);
            context.Response.Abort();
        }
    }

    /// <summary>The joined downloads by their path, each file its 4-byte length and its bytes.</summary>
    private readonly Dictionary<string, byte[]> joined = new Dictionary<string, byte[]>();

    /// <summary>
    /// A download of several files (form field files: their paths under client/, ";" between):
    /// they are joined and the reply is the path under client/ to get them from.
    /// </summary>
    private void ServeJoined(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        string files = body.Split('&').Where(pair => pair.StartsWith("files=")).Select(pair => Unescape(pair.Substring(6))).First();
        MemoryStream data = new MemoryStream();
        foreach (string file in files.Split(';'))
        {
            byte[] bytes = File.ReadAllBytes(Path.Combine(FilesDir, "client", file));
            data.Write(BitConverter.GetBytes(bytes.Length), 0, 4);
            data.Write(bytes, 0, bytes.Length);
        }
        string path = "joined/" + Guid.NewGuid().ToString("N");
        lock (joined)
        {
            joined["/client/" + path] = data.ToArray();
        }
        Log(null, "http POST AppDownload.assets " + files + ": " + path);
        WriteText(context.Response, 200, path);
    }

    /// <summary>Form fields zenretec (the encoded JSON) and token (from which the key comes).</summary>
    private void ServeApi(HttpListenerContext context)
    {
        string key;
        string json;
        JObject message;
        try
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Dictionary<string, string> form = body.Split('&').Where(pair => pair.Contains("="))
                .ToDictionary(pair => Unescape(pair.Substring(0, pair.IndexOf('='))), pair => Unescape(pair.Substring(pair.IndexOf('=') + 1)));
            key = ApiKey(form["token"]);
            json = DecodeApi(form["zenretec"], key);
            message = JObject.Parse(json);
        }
        catch (Exception)
        {
            Log(null, "http POST " + context.Request.Url.AbsolutePath + " undecodable: 400");
            WriteText(context.Response, 400, "bad request");
            return;
        }
        JToken cmdToken = message["cmd"];
        string cmd = cmdToken != null && cmdToken.Type == JTokenType.String ? (string)cmdToken : "";
        Log(cmd, "http " + json);
        WriteText(context.Response, 200, EncodeApi(ApiReply(cmd, json), key));
    }

    private static string Unescape(string text)
    {
        return Uri.UnescapeDataString(text.Replace('+', ' '));
    }

    /// <summary>The id that the web API's login gave each name.</summary>
    private readonly Dictionary<string, int> userIds = new Dictionary<string, int>();

    private string ApiReply(string cmd, string json)
    {
        string reply;
        lock (ApiReplies)
        {
            if (ApiReplies.TryGetValue(cmd, out reply))
            {
                return reply;
            }
        }
        if (cmd == "Server.getServerList")
        {
            // ServerHostManager splits each entry on ':'; socket entries are host:port:weight:abbr:Country-City.
            return new JObject
            {
                { "http", new JArray("127.0.0.1:" + HttpPort) },
                { "socket", new JArray("127.0.0.1:" + SocketPort + ":0:Local:Local-Loopback") },
                { "resources", new JArray("http://127.0.0.1:" + HttpPort) },
                { "videos", new JArray("http://127.0.0.1:" + HttpPort + "/video") },
                { "test_url", "/client/dashboard/en/DB_0/chunk.html" },
                { "source_url", "/client/" },
            }.ToString(Formatting.None);
        }
        if (cmd == "User.login")
        {
            // Any password does; each name gets its own id, the first one 1001; server_time is the unix time.
            string name = (string)JObject.Parse(json)["login_name"] ?? "";
            int id;
            lock (userIds)
            {
                if (!userIds.TryGetValue(name, out id))
                {
                    id = 1001 + userIds.Count;
                    userIds[name] = id;
                }
            }
            return new JObject { { "id", id }, { "login_name", name }, { "nickname", name }, { "token", Guid.NewGuid().ToString("N") }, { "server_time", UnixNow() } }.ToString(Formatting.None);
        }
        if (cmd == "User.getRoleAttribute")
        {
            return RoleAttribute((int?)JObject.Parse(json)["uid"] ?? 0);
        }
        if (cmd == "Server.getVersion" && Version != null)
        {
            // The settings' version, with the md5 of the resource config that the files hold.
            string config = Path.Combine(FilesDir ?? ".", ResourceConfigPath);
            string resMd5 = FilesDir != null && File.Exists(config) ? Md5Hex(File.ReadAllBytes(config)) : "";
            JObject version = (JObject)Version.DeepClone();
            version["cur"] = new JObject { { "version_config", new JObject { { "res_md5", resMd5 } } } };
            return version.ToString(Formatting.None);
        }
        return QuestApiReply(cmd, JObject.Parse(json)) ?? FriendApiReply(cmd, json) ?? EduApiReply(cmd) ?? RacingApiReply(cmd, JObject.Parse(json)) ?? BalloonApiReply(cmd, JObject.Parse(json)) ?? VendorApiReply(cmd, JObject.Parse(json)) ?? "ok";
    }

    /// <summary>Serves a file under FilesDir; "Range: bytes=N-" gets 206 and the rest of the file.</summary>
    private void ServeFile(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        HttpListenerResponse response = context.Response;
        string path = request.Url.AbsolutePath;
        string line = "http " + request.HttpMethod + " " + path;
        byte[] files;
        lock (joined)
        {
            joined.TryGetValue(path, out files);
        }
        if (files != null)
        {
            Log(null, line + ": 200");
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = files.Length;
            response.OutputStream.Write(files, 0, files.Length);
            return;
        }
        string root = Path.GetFullPath(FilesDir ?? ".").TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path).TrimStart('/')));
        if (FilesDir == null || !full.StartsWith(root) || !File.Exists(full))
        {
            Log(null, line + ": 404");
            WriteText(response, 404, "not found");
            return;
        }
        long length = new FileInfo(full).Length;
        long start = 0;
        string range = request.Headers["Range"];
        if (range != null && range.StartsWith("bytes=") && long.TryParse(range.Substring(6).TrimEnd('-'), out start))
        {
            if (start >= length)
            {
                Log(null, line + " " + range + ": 416");
                response.AddHeader("Content-Range", "bytes */" + length);
                WriteText(response, 416, "range not satisfiable");
                return;
            }
            response.StatusCode = 206;
            response.AddHeader("Content-Range", "bytes " + start + "-" + (length - 1) + "/" + length);
        }
        Log(null, line + (range == null ? "" : " " + range) + ": " + response.StatusCode);
        response.ContentType = "application/octet-stream";
        response.AddHeader("Accept-Ranges", "bytes");
        response.ContentLength64 = length - start;
        if (request.HttpMethod == "GET")
        {
            using (FileStream file = File.OpenRead(full))
            {
                file.Position = start;
                file.CopyTo(response.OutputStream);
            }
        }
    }

    private static void WriteText(HttpListenerResponse response, int status, string text)
    {
        byte[] body = Encoding.UTF8.GetBytes(text);
        response.StatusCode = status;
        response.ContentType = "text/plain; charset=utf-8";
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
    }

    /// <summary>The AES key of a web API request: the lower-case hex md5 of "zenretec" + token.</summary>
    public static string ApiKey(string token)
    {
        return Md5Hex(Encoding.UTF8.GetBytes("zenretec" + token));
    }

    public static string Md5Hex(byte[] data)
    {
        using (MD5 md5 = MD5.Create())
        {
            return BitConverter.ToString(md5.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
        }
    }

    /// <summary>The web API's encoding: raw deflate of the UTF8 text, AES-256-CBC, base64.</summary>
    public static string EncodeApi(string text, string key)
    {
        MemoryStream packed = new MemoryStream();
        using (DeflateStream deflate = new DeflateStream(packed, CompressionMode.Compress))
        {
            byte[] data = Encoding.UTF8.GetBytes(text ?? "");
            deflate.Write(data, 0, data.Length);
        }
        // Mono writes nothing for an empty text; 03 00 is the empty final block zlib and PHP expect.
        byte[] bytes = packed.ToArray();
        return Convert.ToBase64String(Crypt(bytes.Length == 0 ? new byte[] { 3, 0 } : bytes, key, true));
    }

    /// <summary>Reverses EncodeApi; throws on a text it can't read.</summary>
    public static string DecodeApi(string text, string key)
    {
        byte[] packed = Crypt(Convert.FromBase64String(text), key, false);
        using (StreamReader reader = new StreamReader(new DeflateStream(new MemoryStream(packed), CompressionMode.Decompress), Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    /// <summary>AES-256-CBC, PKCS7; Key = the 32 UTF8 bytes of the key text, IV = its first 16.</summary>
    private static byte[] Crypt(byte[] data, string key, bool encrypt)
    {
        byte[] keyBytes = Encoding.UTF8.GetBytes(key);
        using (Aes aes = Aes.Create())
        {
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor(keyBytes, keyBytes.Take(16).ToArray()) : aes.CreateDecryptor(keyBytes, keyBytes.Take(16).ToArray()))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}
