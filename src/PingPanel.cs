using System.Collections.Generic;
using FenreLin.Event;
using UnityEngine;

/// <summary>
/// The server chooser (plane ServerPanel): the socket servers being pinged and their results.
/// </summary>
public class PingPanel : MonoBehaviour
{
    public List<string> serverIPList = new List<string>();
    public List<ChooseServerTempClass> servers = new List<ChooseServerTempClass>();
    public bool isLocalHost;
    public string status = "";
    public string fastServer = "";

    void Start()
    {
        PingServerManager.Instance.AddEventListener(PingServerEvent.ShowPSUI.ToString(), this, info => status = (string)info.Data);
        PingServerManager.Instance.AddEventListener(PingServerEvent.ShowFastServerImage.ToString(), this, info => fastServer = (string)info.Data);
        PingServerManager.Instance.AddEventListener(PingServerEvent.RefreshOver.ToString(), this, info => InstanceServersList(null));
        PingServerManager.Instance.AddEventListener(PingServerEvent.HidePingServer.ToString(), this, info => gameObject.SetActive(false));
        PingServerManager.Instance.AddEventListener(PingServerEvent.InstanceServersList.ToString(), this, info => InstanceServersList(null));
    }

    void OnDestroy()
    {
        if (PingServerManager.Instance != null)
        {
            PingServerManager.Instance.RemoveAllEventListener(this);
        }
    }

    /// <summary>Lists the given servers, or the ones ServerHostManager measured.</summary>
    public void InstanceServersList(List<ChooseServerTempClass> list)
    {
        if (list == null)
        {
            list = new List<ChooseServerTempClass>();
            foreach (ServerHostManager.SocketHostTempClass host in ServerHostManager.instance.getSocketServerList)
            {
                list.Add(new ChooseServerTempClass(host.info.abbr, host));
            }
        }
        servers = list;
    }

    public void OpenChoosePanel()
    {
        gameObject.SetActive(true);
    }

    public void StartPingServerIniti(List<string> ips, bool localHost)
    {
        serverIPList = ips;
        isLocalHost = localHost;
        gameObject.SetActive(true);
    }
}
