using System;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The client of the web API: each call posts {"cmd": ..., params} to ServerManager.HttpAddress,
/// encoded with the request's key, and hands the decoded reply to its callback ("" on failure).
/// </summary>
public class PhpManager : MonoBehaviour
{
    public static int api_version = 1;
    public delegate void DownloadSuccessful(string text);

    private static PhpManager instance;
    private static readonly System.Random random = new System.Random();

    public static PhpManager main
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("PhpManager").AddComponent<PhpManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public long GetBaseKey()
    {
        lock (random)
        {
            return DateTime.UtcNow.Ticks ^ random.Next();
        }
    }

    /// <summary>The 32-character AES key of one request.</summary>
    public string GetKey(long baseKey)
    {
        return ResourcesEncryption.GetMD5HashFromString("zenretec" + baseKey);
    }

    /// <summary>Adds the user and the API version to a request.</summary>
    public string JsonAddToken(string json)
    {
        JObject obj = JObject.Parse(json);
        obj["api_version"] = api_version;
        if (UserManager.current != null)
        {
            obj["user_id"] = UserManager.current.ID;
            obj["user_token"] = UserManager.current.Token;
        }
        return obj.ToString(Newtonsoft.Json.Formatting.None);
    }

    public void Post(string url, string json, float timeout, float connectTimeout, Action<bool, string> callback)
    {
        long baseKey = GetBaseKey();
        string key = GetKey(baseKey);
        HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Post, true, (req, resp) =>
        {
            if (resp == null || !resp.IsSuccess)
            {
                string error = resp == null ? (req.Exception == null ? req.State.ToString() : req.Exception.Message) : resp.StatusCode + " " + resp.Message;
                Debug.LogWarning("[PhpManager] " + url + " " + error);
                callback(false, error);
                return;
            }
            callback(true, ResourcesEncryption.AES_PHPDecryptAndDecompress(resp.DataAsText, key));
        });
        request.AddField("zenretec", ResourcesEncryption.AES_PHPEncryptAndCompress(JsonAddToken(json), key));
        request.AddField("token", baseKey.ToString());
        request.Timeout = TimeSpan.FromSeconds(timeout);
        request.ConnectTimeout = TimeSpan.FromSeconds(connectTimeout);
        request.Send();
    }

    private void Send(string cmd, Dictionary<string, object> param, Action<string> callback)
    {
        param["cmd"] = cmd;
        Post(ServerManager.Instance.HttpAddress, Json.SerializerJson(param), 10, 5, (ok, text) =>
        {
            if (callback != null)
            {
                callback(ok ? text : "");
            }
        });
    }

    /// <summary>Posts a request object; the cmd is the enum's type and value ("WcQuest.getQuestStartTime").</summary>
    public void SendProtocol(object data, Enum cmd, Action<string> callback)
    {
        JObject obj = JObject.FromObject(data);
        obj["cmd"] = cmd.GetType() + "." + cmd;
        Post(ServerManager.Instance.HttpAddress, obj.ToString(Newtonsoft.Json.Formatting.None), 10, 5, (ok, text) =>
        {
            if (callback != null)
            {
                callback(ok ? text : "");
            }
        });
    }

    /// <summary>Logs the user in; the reply is the user's data (USER.Data).</summary>
    public void Login(string loginName, string password, Action<string> callback)
    {
        Send("User.login", new Dictionary<string, object> { { "login_name", loginName }, { "password", password } }, callback);
    }

    public void LanguageConfig(Action<string> callback)
    {
        Send("Server.languageConfig", new Dictionary<string, object>(), callback);
    }

    public void SelectLanguage(string lang, string version, Action<string> callback)
    {
        Send("Server.selectLanguage", new Dictionary<string, object> { { "lang", lang }, { "version", version } }, callback);
    }

    public void GetServerVersion(string platform, string type, string version, Action<string> callback)
    {
        Send("Server.getVersion", new Dictionary<string, object> { { "platform", platform }, { "type", type }, { "version", version } }, callback);
    }

    public void StopUpgrade(string url, string code)
    {
        Send("Server.stopUpgrade", new Dictionary<string, object> { { "url", url }, { "code", code } }, null);
    }

    /// <summary>The user's game settings (GameSettingData as JSON).</summary>
    public void GetUserGameSettingData(int userId, Action<string> callback)
    {
        Send("User.getGameSetting", new Dictionary<string, object> { { "uid", userId } }, callback);
    }

    public void GetZenretecRoleAttribute(int userId, Action<string> callback)
    {
        Send("User.getRoleAttribute", new Dictionary<string, object> { { "uid", userId } }, callback);
    }

    /// <summary>Finds a user by name; the reply is the user's FriendDataModel, or "404" when none has it.</summary>
    public void SearchFriend(string name, Action<string> callback)
    {
        Send("Friend.searchFriend", new Dictionary<string, object> { { "name", name } }, callback);
    }

    /// <summary>A user's data (FriendDataModel) by id.</summary>
    public void GetUserInfo(int userId, Action<string> callback, string fields)
    {
        Send("User.getUserInfo", new Dictionary<string, object> { { "uid", userId }, { "fields", fields } }, callback);
    }

    public void GetServerList(int uid, Action<string> callback)
    {
        Send("Server.getServerList", new Dictionary<string, object> { { "uid", uid } }, callback);
    }

    public void SendStopPingHttpServer(string host, string result)
    {
        Send("Server.stopPingHttp", new Dictionary<string, object> { { "host", host }, { "result", result } }, null);
    }

    public void SendStopPingSocketServer(string host, string result)
    {
        Send("Server.stopPingSocket", new Dictionary<string, object> { { "host", host }, { "result", result } }, null);
    }

    /// <summary>The garage's car part modifiers, a JSON list of CarPartModify; the data names the cmd ("WcRacingGame.getScores").</summary>
    public void GetGaragePartsModify(SendCarPartScoresData data, Action<string> callback)
    {
        Send(data.cmd, new Dictionary<string, object>(), callback);
    }

    public void SendUploadErrorLog(string app, string platform, int uid, int version, string msg, Action<string> callback)
    {
        Send("Server.uploadErrorLog", new Dictionary<string, object> { { "app", app }, { "platform", platform }, { "uid", uid }, { "version", version }, { "msg", msg } }, callback);
    }

    /// <summary>Asks whether the model (a building) is the user's; the reply is {"error":200} when it is.</summary>
    public void CheckUserUseModel(int modelId, int userId, Action<string> callback)
    {
        Send("WcWorldChunk.checkUserUseModel", new Dictionary<string, object> { { "model_id", modelId }, { "user_id", userId } }, callback);
    }

    /// <summary>The UDP relays ("ip:port", a JSON list) that lead to a game server's UDP port.</summary>
    public void GetUdpServerTunnels(string host, int port, Action<string> callback)
    {
        Send("Server.getUdpServerTunnels", new Dictionary<string, object> { { "host", host }, { "port", port } }, callback);
    }

    /// <summary>The UDP servers, a JSON list of {id, host, udp_port}.</summary>
    public void GetUDPServerList(Action<string> callback)
    {
        Send("Server.getUdpServerList", new Dictionary<string, object>(), callback);
    }

    /// <summary>Reports the UDP server a game took (SendUDPResultToServer as JSON).</summary>
    public void SendUdpResultToServer(string result)
    {
        Send("Server.sendUdpResult", new Dictionary<string, object> { { "result", result } }, null);
    }
}
