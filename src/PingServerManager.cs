/*
 * Drives a server-selection panel through four events registered in Awake: open, close, start ping
 * initialization and show the chosen server. Check loads the panel only when it is not already
 * loaded, and closing clears the reference, so the next open reloads it and rebuilds its list. A
 * close event can pass back a list of server entries, kept in serverList. OnShowChooseServer later
 * searches that list for the entry matching ServerHostManager's current host and port and writes
 * its name and delay onto the login panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using FenreLin.Event;
using FenreLin.UI;

public class PingServerManager:MonoEventBase
{
    /// <summary>
    /// Set in Awake and reset to null in OnDestroy.
    /// </summary>
    public static PingServerManager Instance = null;

    /// <summary>
    /// Replaced only by a close event that carries data; OnShowChooseServer searches it before
    /// ServerHostManager's socket list.
    /// </summary>
    public List<ChooseServerTempClass> serverList;

    private GameObject serverPanel;

    protected override void OnDestroy()
    {
        // Passing null destroys the panel without replacing serverList.
        OnCloseChoosePanel(null);
        Dispose();
        Instance = null;
        serverPanel = null;
        if (serverList != null)
        {
            serverList.Clear();
        }
        base.OnDestroy();
    }

    private void Awake()
    {
        Instance = this;
        AddEventListener(PingServerEvent.OpenCP.ToString(), this, OpenChoosePanel);
        AddEventListener(PingServerEvent.CloseCP.ToString(), this, OnCloseChoosePanel);
        AddEventListener(PingServerEvent.StartPSInit.ToString(), this, StartPingServerIniti);
        AddEventListener(PingServerEvent.ShowChooseServer.ToString(), this, OnShowChooseServer);
    }

    /// <summary>
    /// Returns false when loading yields null, leaving serverPanel null so the next call tries
    /// again.
    /// </summary>
    private bool Check()
    {
        if (serverPanel == null)
        {
            serverPanel = UIManager.Instance.LoadPlane("Panel/ServerPanel", "InitCanvas", false);
            if (serverPanel != null)
            {
                return true;
            }
            return false;
        }
        return true;
    }
    /// <summary>
    /// isFrist is decided before Check loads anything, so it is true only when this call is the one
    /// that loads the panel.
    /// </summary>
    private bool Check(out bool isFrist)
    {
        isFrist = false;
        if (serverPanel == null)
        {
            isFrist = true;
        }
        return Check();
    }

    private void OpenChoosePanel(EventMessage info)
    {
        bool isFrist = false;
        if (Check(out isFrist))
        {
            PingPanel panel = serverPanel.GetComponent<PingPanel>();
            // Only a freshly loaded panel has its server list built; an already open panel keeps
            // its entries.
            if (isFrist)
            {
                panel.InstanceServersList(null);
            }
            panel.OpenChoosePanel();
        }
    }

    private void OnCloseChoosePanel(EventMessage info)
    {
        if (info != null&&info.CheckData())
        {
            // Data is cast to List<ChooseServerTempClass>, so any other type throws
            // InvalidCastException.
            serverList = (List<ChooseServerTempClass>)info.Data;
        }
        UIManager.Instance.DestroyPlane("ServerPanel", false);
        serverPanel = null;
    }

    private void StartPingServerIniti(EventMessage info)
    {
        if (info.CheckData())
        {
            // Data is an object array: index 0 is the IP string list, and the optional index 1 is
            // the local-host flag, which stays false when absent.
            object[] datas = (object[])info.Data;
            List<string> serverIPList = (List<string>)datas[0];
            bool isLocalHost = false;
            if (datas.Length > 1)
            {
                isLocalHost = (bool)datas[1];
            }
            else
            {
                isLocalHost = false;
            }
            // Loads the panel if needed, so ping initialization can run before the panel has been
            // opened.
            if (Check())
            {
                serverPanel.GetComponent<PingPanel>().StartPingServerIniti(serverIPList, isLocalHost);
            }
        }
    }

    private void OnShowChooseServer(EventMessage info)
    {
        // A non-empty serverList is searched first; when nothing matches, the login text is left
        // unchanged.
        if (serverList != null && serverList.Count > 0)
        {
            for (int i = 0; i < serverList.Count; i++)
            {
                ChooseServerTempClass serverData = serverList[i];
                if (serverData.data.ipEndPoint.Address.ToString() == ServerHostManager.instance.IP.host && serverData.data.ipEndPoint.Port == ServerHostManager.instance.IP.port)
                {
                    UIEx.SetText(UIManager.Instance.GetGameObject(PanelEnum.LoginPlane + ".Txt_ChooseServer"), serverData.name + "(" + serverData.data.delayTime + "ms)");
                    return;
                }
            }
        }
        else
        {
            // An entry matches only when both its address string and its port equal the current IP
            // host and port.
            if (ServerHostManager.instance.IP != null && ServerHostManager.instance.getSocketServerList.Count > 0)
            {
                for (int i = 0; i < ServerHostManager.instance.getSocketServerList.Count; i++)
                {
                    ServerHostManager.SocketHostTempClass serverData = ServerHostManager.instance.getSocketServerList[i];
                    if (serverData.ipEndPoint.Address.ToString() == ServerHostManager.instance.IP.host && serverData.ipEndPoint.Port == ServerHostManager.instance.IP.port)
                    {
                        UIEx.SetText(UIManager.Instance.GetGameObject(PanelEnum.LoginPlane + ".Txt_ChooseServer"), serverData.info.abbr + "(" + serverData.delayTime + "ms)");
                        return;
                    }
                }
            }
        }
    }
}
