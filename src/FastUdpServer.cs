/*
 * Picks the lowest-latency UDP relay. PingFastUdpServer or PingFastUdpTunnle first resets state,
 * then fetches a host list through PhpManager and pings every entry via PingUdpMgr, adding each
 * reported result to delayList. The FastUdpServerTimer coroutine re-ranks that list once a second
 * for ten seconds. Subscribers to the static fastestUdpOutput hear each time the chosen host and
 * port change, and get a single null if nothing has answered by the end.
 */
using System.Collections;
using System.Collections.Generic;
using UdpProtocol;
using UnityEngine;
using UnityEngine.Events;
using RaceSpace;

/// <summary>
/// UDP服务器选择
/// </summary>
public class FastUdpServer : MonoBehaviour {
    /// <summary>
    /// Static, so it outlives any one instance; OnDestroy nulls it so a destroyed instance's
    /// subscribers are not called by a later one.
    /// </summary>
    public static UnityAction<UDPServerDelayClass> fastestUdpOutput;
    
    private static FastUdpServer instance;
    public static FastUdpServer Instance
    {
        get
        {
            if (instance == null)
            {
                // The component lives under ZenretecCreate. An existing PingUDP object is reused,
                // otherwise one is created and the component is added when missing.
                GameObject obj = GameObject.Find("ZenretecCreate/PingUDP");
                if (obj == null)
                {
                    obj = new GameObject("PingUDP");
                }
                obj.transform.SetParent(ZenretecCreate.main.transform);
                instance = obj.GetComponent<FastUdpServer>();
                if (instance == null)
                {
                    instance = obj.AddComponent<FastUdpServer>();
                }

            }
            return FastUdpServer.instance;
        }
    }

    void OnDestroy()
    {
        instance = null;
        raceConfig = null;
        lastUdpServer = null;
        fastUdpServer = null;

        fastestUdpOutput = null;

        if (delayList != null)
        {
            delayList.Clear();
        }
    }

    /// <summary>
    /// Best answering server so far; it is replaced only by one with a strictly lower delay, so
    /// ties keep the earlier entry.
    /// </summary>
    UDPServerDelayClass fastUdpServer = null;

    List<UDPServerDelayClass> delayList = new List<UDPServerDelayClass>();

    public UDPServerDelayClass FastServer
    {
        get
        {
            return fastUdpServer;
        }
    }
    
    RaceConfigClass raceConfig;
    public RaceConfigClass RaceConfig
    {
        get { return raceConfig; }
        set { raceConfig = value; }
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void ClearData()
    {
        if (delayList != null)
        {
            delayList.Clear();
        }
        else
        {
            delayList = new List<UDPServerDelayClass>();
        }
        PingUdpMgr.Instance.ClearPingUdp();
        // Clearing the previous pick means the first server chosen in the next round is always
        // reported, even if it matches the old one.
        lastUdpServer = null;
        fastUdpServer = null;
    }

    /// <summary>
    /// 启用 隧道
    /// </summary>
    /// <param name="serverIp"> game ServerIp 用于 到额外的主机寻找 加速器</param>
    /// <param name="port"> Game Server Udp Port 用于 匹配 加速器中的特定端口</param>
    public void PingFastUdpTunnle(string serverIp, int port)
    {
        ClearData();

        //获取额外主机的 UDP的加速器
        PhpManager.main.GetUdpServerTunnels(serverIp, port, (obj) =>
        {
            List<string> list = Json.DeserializeJson<List<string>>(obj);
            // StopCoroutine by name only stops coroutines started by name, so both calls must use
            // the same string; stopping first keeps one ten-second window per response.
            StopCoroutine("FastUdpServerTimer");

            // An empty or null list starts no timer, so on this path listeners are not sent null,
            // unlike PingFastUdpServer.
            if (list != null && list.Count > 0)
            {
                StartCoroutine("FastUdpServerTimer");
                foreach (var ipport in list)
                {
                    // Splits on the last colon, so "hostA:7000" gives host "hostA" and port 7000;
                    // an entry with no colon makes Substring(0, -1) throw.
                    int index = ipport.LastIndexOf(":");
                    string host = ipport.Substring(0,index);
                    int udp_port =  int.Parse(ipport.Substring(index + 1, ipport.Length - (index + 1)));
                    PingUdpMgr.Instance.Ping(host, udp_port, (delayData) =>
                    {
                        delayList.Add(delayData);
                    });
                }
            }
        });
    }


    /// <summary>
    /// 向服务器群 发起Ping 的操作
    /// </summary>
    public void PingFastUdpServer()
    {
        ClearData();
        PhpManager.main.GetUDPServerList((txt) =>
        {
            // The timer restarts even when the list turns out empty, so listeners still receive
            // null after ten seconds.
            StopCoroutine("FastUdpServerTimer");
            StartCoroutine("FastUdpServerTimer");

            List<UDPIP_PORT> list = null;
            if (txt != null && txt != "")
            {
                Debug.Log("[PingFastUdpServer.GetUDPServerList]:" + txt);
                list = Json.DeserializeJson<List<UDPIP_PORT>>(txt);
            }
            if (list != null && list.Count > 0)
            {
                foreach (var ipport in list)
                {
                    PingUdpMgr.Instance.Ping(ipport.host, ipport.udp_port, (delayData) =>
                    {
                        delayList.Add(delayData);
                    });
                }
            }
            else
            {
                Debug.Log("PhpManager.main.GetUDPServerList server is Null!");
            }
        });
    }

    class UDPIP_PORT
    {
        public int id;
        public string host;
        public int udp_port;
    }

    /// <summary>
    /// 10秒内 每秒检查 ping 出的速度
    /// </summary>
    /// <returns></returns>
    IEnumerator FastUdpServerTimer()
    {
        // Ten passes one second apart; each pass rescans the whole delayList, so ping results that
        // arrive late still compete.
        for (int i = 0; i < 10; i++)
        {
            // A pass is skipped only when a server is already chosen and the list is empty.
            if (fastUdpServer == null || delayList.Count > 0)
            {
                foreach (var server in delayList)
                {
                    // Only entries with backCount above zero can win; with answered delays 80, 50
                    // and 50, the first 50 is kept because the comparison is strict.
                    if (fastUdpServer == null || fastUdpServer.delay > server.delay)
                    {
                        if (server.backCount > 0)
                        {
                            fastUdpServer = server;

                            Debug.Log("Update fast udp: speed:" +fastUdpServer.delay+ "_host:" + fastUdpServer.hostName);
                        }
                    }
                }

                if (fastestUdpOutput != null && fastUdpServer != null)
                {
                    // Listeners fire only when host and port differ from the last reported pick,
                    // so a stable winner is announced once per round.
                    if (lastUdpServer == null || fastUdpServer.hostName + fastUdpServer.port != lastUdpServer.hostName + lastUdpServer.port)
                    {
                        fastestUdpOutput(fastUdpServer);
                    }
                }
                lastUdpServer = fastUdpServer;
            }

            yield return new WaitForSeconds(1);
        }

        // Ten seconds with no answering server end in one null notification.
        if (fastUdpServer == null)
        {
            if (fastestUdpOutput != null)
            {
                fastestUdpOutput(null);
            }
        }

    }

    UDPServerDelayClass lastUdpServer;
}
