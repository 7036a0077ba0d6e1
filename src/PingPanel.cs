using System.Collections.Generic;
using FenreLin.Event;
using FenreLin.UI;
using UnityEngine;

/// <summary>
/// The server chooser (plane ServerPanel): the socket servers being pinged and their results. It
/// lists them as copies of its child ServerItem under Servers; a click on one chooses it.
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
        Transform holder = transform.Find("Servers");
        GameObject item = holder.Find("ServerItem").gameObject;
        foreach (Transform child in holder)
        {
            if (child.gameObject != item)
            {
                Destroy(child.gameObject);
            }
        }
        for (int i = 0; i < servers.Count; i++)
        {
            int index = i;
            GameObject entry = Instantiate(item, holder);
            entry.name = "Server_" + i;
            entry.SetActive(true);
            entry.SetText(servers[i].name);
            entry.AddMouseEvent(this, UIEventType.mouseClick, go => ChooseServer(index));
        }
    }

    /// <summary>Makes the server the game's socket server (the socket connects to it), closes the chooser and shows the choice on the login screen.</summary>
    public void ChooseServer(int index)
    {
        ServerHostManager.instance.SetIP(servers[index].data, index);
        SocketConnection.Instance.Connect(ServerHostManager.instance.IP);
        PingServerManager.Instance.DispatchEvent(PingServerEvent.CloseCP.ToString(), servers);
        PingServerManager.Instance.DispatchEvent(PingServerEvent.ShowChooseServer.ToString(), null);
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
