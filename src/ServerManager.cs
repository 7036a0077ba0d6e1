using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The servers the client talks to, as ServerHostManager chose them: the web API, the game
/// socket and the resource servers (tried in turn).
/// </summary>
public class ServerManager : SingletonBehaviour<ServerManager>
{
    private int resIndex;

    public event Action<bool> OnNetworkChanged;

    public bool hasNetwork { get; private set; } = true;

    public string HttpAddress
    {
        get { return ServerHostManager.instance.phpAddress; }
    }

    public IP_Port SocketIP
    {
        get { return ServerHostManager.instance.IP; }
    }

    public IP_Port CurrentServerIp
    {
        get { return SocketIP; }
    }

    public string HttpDownloadMulResAddress
    {
        get { return HttpAddress; }
    }

    public string HttpDownloadMulResPhyAddress
    {
        get { return GetResUrl(); }
    }

    /// <summary>The WebSocket address of a socket server.</summary>
    public static string WebSocketMeta(IP_Port ip)
    {
        return "ws://" + ip.host + ":" + ip.port + "/wsg";
    }

    /// <summary>The current resource server's base URL, ending with "/"; "" while none is known.</summary>
    public string GetResUrl()
    {
        List<string> servers = ServerHostManager.instance.ResourcesServers;
        if (servers == null || servers.Count == 0)
        {
            return "";
        }
        string server = servers[resIndex % servers.Count].TrimEnd('/');
        if (!server.Contains("://"))
        {
            server = "http://" + server;
        }
        return server + "/" + ServerHostManager.instance.Source_url.Trim('/') + "/";
    }

    public string GetResUrl(string appName, string lang)
    {
        return GetResUrl() + appName + "/" + lang + "/";
    }

    /// <summary>Moves to the next resource server and returns its URL.</summary>
    public string GotoNextResourceUrl()
    {
        resIndex++;
        return GetResUrl();
    }

    /// <summary>Checks the network before the update; a change is told to OnNetworkChanged.</summary>
    public void CheckSpecialLimit()
    {
        bool now = NetworkStatus.GetStatus() == NetworkStatus.State.connect;
        if (now != hasNetwork)
        {
            hasNetwork = now;
            if (OnNetworkChanged != null)
            {
                OnNetworkChanged(now);
            }
        }
    }
}
