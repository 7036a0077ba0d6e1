using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The servers the client talks to: the web API address and the resource servers, tried in turn.
/// </summary>
public class ServerManager : SingletonBehaviour<ServerManager>
{
    public string HttpAddress = "";
    public List<string> resourceUrls = new List<string>();
    public string sourceUrl = "/client/";
    private int resIndex;

    public event Action<bool> OnNetworkChanged;

    public bool hasNetwork { get; private set; } = true;

    public string HttpDownloadMulResAddress
    {
        get { return HttpAddress; }
    }

    /// <summary>The current resource server's base URL, ending with "/"; "" while none is known.</summary>
    public string GetResUrl()
    {
        if (resourceUrls.Count == 0)
        {
            return "";
        }
        return resourceUrls[resIndex % resourceUrls.Count].TrimEnd('/') + "/" + sourceUrl.Trim('/') + "/";
    }

    public string GetResUrl(string appName, string lang)
    {
        return GetResUrl() + appName + "/" + lang + "/";
    }

    public string HttpDownloadMulResPhyAddress
    {
        get { return GetResUrl(); }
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
