/*
 * Chooses which HTTP server and which TCP socket server the client uses, and exposes them through
 * phpAddress, WebIP and IP. GetServerHostAndInit starts a chain of steps. GetBestWebHost resolves
 * cached or built-in HTTP hosts and posts an encrypted connection test to each. After five seconds
 * WebTimer keeps the fastest host that replied "ok" and asks it for the server list.
 * GetServersListOver caches that list and calls GetBestSocketHost, which resolves the socket hosts
 * and opens a probe connection to each. After another five seconds CheckSocketServerCutdownTimer
 * ranks the probes, sets socket_ip and fires the stored init delegate; flags such as isPingingWeb,
 * isPingingSocket, isHasSocketAddress and stopReceiveCallbackData keep a round from starting twice
 * and tell probe loops when to stop.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;
using FenreLin.Language;
using UnityEngine.Events;
using BestHTTP;
/// <summary>
/// Scene component whose Awake publishes itself through the static instance field, so the rest of
/// the program reaches it as ServerHostManager.instance.
/// </summary>
public class ServerHostManager : MonoBehaviour
{
    public static ServerHostManager instance;

    /// <summary>
    /// When set, GetServerHostAndInit skips all pinging and uses the local* fields.
    /// ResourcesServers and VideosServers then return one-item lists.
    /// </summary>
    public bool isDebug = false;
    /// <summary>
    /// Used as host with port 80 in debug mode; localSocketServer is paired with port 6666 the same
    /// way.
    /// </summary>
    public string localPhpServer;
    public string localSocketServer;
    public string localResourceServer;
    public string localVideoServer;
    public bool isUDPDebug = false;

    public string UDPServerDns;
    public int UDPPort;

    public bool TestDownloadResAddr = false;


    #region UI
    void Awake()
    {
        instance = this;
        // SocketConnectCallback sends "Show Ping UI" on each probe reply; this handler forwards
        // that progress text to the ping UI.
        MessagePassing.AddMessagePassing("Show Ping UI", ShowPingUI);

    }
    void ShowPingUI(object data)
    {
        // data is the progress string built in SocketConnectCallback, so the cast to string is
        // expected to hold.
        PingServerManager.Instance.DispatchEvent(PingServerEvent.ShowPSUI.ToString(), (string)data);
    }


    #endregion
    #region SOCKET SERVER
    /// <summary>
    /// Position in socketServerHostList that GetNextSocketServer advances. Reads take it modulo the
    /// list length, so values above the count wrap round.
    /// </summary>
    private int currentSocket = 0;
    /// <summary> extra data </summary>
    private IP_Port socket_ip;
    /// <summary>
    /// Stays true until CheckLostPacketServer finds a host that answered all ten probe messages.
    /// While true, GetNextSocketServer reports that no server is left.
    /// </summary>
    private bool allSocketServerLostPacket = true;

    /// <summary>
    /// Ranked result of the last socket probe round: hosts with all replies come first, sorted by
    /// delay, then the rest, sorted by reply count.
    /// </summary>
    private List<SocketHostTempClass> socketServerHostList = new List<SocketHostTempClass>();

    public List<SocketHostTempClass> getSocketServerList
    {
        get
        {
            return socketServerHostList;
        }
    }

    /// <summary>
    /// Snapshot of one SocketTempClass taken when the probe timer ends. quality copies
    /// callbackCount, which runs from 0 to 10.
    /// </summary>
    public class SocketHostTempClass
    {
        public IPEndPoint ipEndPoint;
        public int delayTime;
        public int mainDelayTime;
        //count = how many server call back
        public int quality;
        /// <summary> dns add </summary>
        public IP_Port info;
        ~SocketHostTempClass() { info = null; ipEndPoint = null; }
        public SocketHostTempClass(SocketTempClass st, IP_Port _info)
        {

            ipEndPoint = st.endPoint;
            delayTime = st.delayTime;
            mainDelayTime = st.heartbeatDelayTime;
            info = _info;
            quality = st.callbackCount;
        }
    }

    public class ServerListClass
    {
        public string test_url = null;
        public string source_url = null;
        public List<string> http;
        public List<string> socket;
        public List<string> resources;
        public List<string> videos;
        ~ServerListClass()
        {
            if (http != null) { http = null; }
            if (socket != null) { socket = null; }
            if (resources != null) { resources = null; }
            if (videos != null) { videos = null; }
        }
    }
    /// <summary>
    /// Resolved endpoint mapped to the weight from its server-list entry. Its keys are exactly the
    /// endpoints probed in a round, and CheckLostPacketServer drops any host that is not a key.
    /// </summary>
    private Dictionary<IPEndPoint, int> pre_socketIP_weightDic = new Dictionary<IPEndPoint, int>();
    /// <summary>
    /// Resolved endpoint mapped back to the IP_Port entry it came from, so labels, country and city
    /// can be shown for a bare address; filled by SocketDnsToIP.
    /// </summary>
    private Dictionary<IPEndPoint, IP_Port> ipToDomainnameDic = new Dictionary<IPEndPoint, IP_Port>();
    /// <summary>
    /// Last fallback for GetBestSocketHost, used when neither the server list nor the local cache
    /// gives any socket host.
    /// </summary>
    private List<IP_Port> socketStaticServersHostList = new List<IP_Port>()
    {
        new IP_Port("hkvps1.gamehost.example", 6666),
        new IP_Port("montrealvps1.cnhost.example", 6666),
        new IP_Port("seattlevps1.cnhost.example", 6666),
        new IP_Port("dallasvps1.cnhost.example", 6666),
        new IP_Port("shenzhenvps1.cnhost.example", 6666),


        new IP_Port("baltimore1.nodes.example", 6666),
        new IP_Port("bjvps1.nodes.example", 6666),
        new IP_Port("bjvps2.nodes.example", 6666),
        new IP_Port("cdvps1.nodes.example", 6666),
        new IP_Port("dallasvps1.nodes.example", 6666),
        new IP_Port("dallasvps2.nodes.example", 6666),
        new IP_Port("nlvps1.nodes.example", 6666),
        new IP_Port("nlvps2.nodes.example", 6666),
        new IP_Port("seattlevps1.nodes.example", 6666),
        new IP_Port("seattlevps2.nodes.example", 6666),
        new IP_Port("shenzhenvps1.nodes.example", 6666),
        new IP_Port("slcvps1.nodes.example", 6666)
    };
    #endregion

    #region HTTP SERVER

    /// <summary>
    /// Returned by phpAddress when useDefaultHttpIP is set or no web host has been chosen.
    /// </summary>
    string defaultIP = "http://hkvps1.gamehost.example:80/zenretec/0.1/actor/cgi1.php?";
    /// <summary>
    /// WebDnsToIP falls back to this list when it gets none, and WebTimer uses its first entry when
    /// no host answered the connection test.
    /// </summary>
    public static List<IP_Port> httpStaticServersHostList = new List<IP_Port>()
    {
        new IP_Port("dallasvps1.cnhost.example", 80),
        new IP_Port("seattlevps1.cnhost.example", 80),
        new IP_Port("shenzhenvps1.cnhost.example", 80),

        new IP_Port("baltimore1.nodes.example", 80),
        new IP_Port("cdvps1.nodes.example", 80),
        new IP_Port("dallasvps1.nodes.example", 80),
        new IP_Port("dallasvps2.nodes.example", 80),
        new IP_Port("nlvps1.nodes.example", 80),
        new IP_Port("nlvps2.nodes.example", 80),
        new IP_Port("seattlevps1.nodes.example", 80),
        new IP_Port("seattlevps2.nodes.example", 80),
        new IP_Port("shenzhenvps1.nodes.example", 80),
        new IP_Port("slcvps1.nodes.example", 80)
    };

    public string phpAddress
    {
        get
        {
            // A chosen host with an empty name counts as no host, so the request goes to
            // defaultIP.
            if (!useDefaultHttpIP && web_ip != null && web_ip.host != "")
            {
                return ("http://" + web_ip.host + ":" + web_ip.port + "/zenretec/0.1/actor/cgi1.php?");
            }
            else
            {
                return defaultIP;
            }
        }
    }

    public IP_Port IP
    {
        get
        {
            // Returns null while a socket probe round is running, so callers cannot pick up an
            // address that is about to be replaced.
            if (socket_ip != null && !isPingingSocket)
            {
                return socket_ip;
            }
            return null;
        }
    }

    /// <summary>
    /// Points the socket connection at one ranked host; index, when given, also moves the
    /// GetNextSocketServer cursor so rotation continues from there.
    /// </summary>
    public void SetIP(SocketHostTempClass _ip, int index = -1)
    {
        if (index >= 0)
        {
            currentSocket = index;
        }

        // Builds a new IP_Port from the resolved endpoint instead of reusing _ip.info. socket_ip
        // therefore holds the numeric address, while the list entry keeps its original host name.
        socket_ip = new IP_Port(_ip.ipEndPoint.Address.ToString(), _ip.ipEndPoint.Port);
        socket_ip.abbr = _ip.info.abbr;
        socket_ip.city = _ip.info.city;
        socket_ip.country = _ip.info.country;
        socket_ip.weight = _ip.info.weight;
    }

    public IP_Port WebIP
    {
        get
        {
            if (web_ip != null)
            {
                return web_ip;
            }
            else
            {
                return null;
            }
        }
    }
    /// <summary>	资源服务器列表  </summary>
    public List<string> ResourcesServers
    {
        get
        {
            if (isDebug)
            {
                return new List<string>() { localResourceServer };
            }
            else
            {
                // Returns null rather than an empty list when the server list gave no resource
                // hosts, so callers must check for null.
                return (servers != null && servers.resources != null && servers.resources.Count > 0) ? servers.resources : null;
            }
        }
    }

    /// <summary>	视频服务器列表  </summary>
    public List<string> VideosServers
    {
        get
        {
            if (isDebug)
            {
                return new List<string>() { localVideoServer };
            }
            else
            {
                return (servers != null && servers.videos != null && servers.videos.Count > 0) ? servers.videos : null;
            }
        }
    }
    /// <summary>
    /// 获取测试服务器路径  test_url
    /// </summary>
    public string Test_url
    {
        get
        {
            if (servers != null)
            {
                return servers.test_url;
            }
            // Fallback path used only before any server list has been parsed.
            return "/client/dashboard/en/DB_0/chunk.html";
        }
    }
    /// <summary>
    /// 获取请求资源服务器路径 source_url
    /// </summary>
    public string Source_url
    {
        get
        {
            if (servers != null)
            {
                return servers.source_url;
            }
            return "/client/";
        }
    }
    /// <summary>
    /// </summary>
    /// <returns>	return true is has server,false is no has server </returns>
    public bool GetNextSocketServer(UnityAction callback = null)
    {
        currentSocket++;
        // The counter may pass three times the list length before giving up; with 3 hosts, the
        // tenth call fails. An empty list fails at once because 1 > 0, so the modulo below never
        // divides by zero.
        if (currentSocket > socketServerHostList.Count * 3 || allSocketServerLostPacket)
        {
            if (callback == null)
            {
                // With no callback the failure is logged to the server. The tip's button logs out
                // of any module but Login and resets the login panel's server label.
                PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName, VersionData.VersionInfo.platform.ToString(), (UserManager.current != null ? UserManager.current.ID : 0), (int)VersionData.VersionInfo.number, "ServerHostManager: GetNextSocketServer >> " + GetLanguageString("NO_SERVER_USE"), (string txt1) => { });
                TipsManager.Instance.ShowCommonTips(GetLanguageString("NETWORK_ERROR"), GetLanguageString("NO_SERVER_USE"),
                () =>
                {
                    if (ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.Login)
                    {
                        ZenretecCreate.main.Logout();
                    }

                    if (LoginControl.main != null)
                    {
                        FenreLin.UI.UIEx.SetText(UIManager.Instance.GetGameObject(PanelEnum.LoginPlane.ToString() + ".Txt_ChooseServer"), GetLanguageString("SELECT_SERVER"));
                        PingServerManager.Instance.DispatchEvent(PingServerEvent.CloseCP.ToString(), null);
                    }
                }, null, "", "");
            }
            else
            {
                callback();
            }

            return false;
        }
        else
        {
            // Quality below 10 means some probe replies were lost, so such hosts are skipped.
            if (socketServerHostList[currentSocket % socketServerHostList.Count].quality < 10)
            {
                // Each recursive call advances the cursor again. When allSocketServerLostPacket is
                // false at least one quality-10 host exists, so this stops either on such a host
                // or once the counter passes the three-rounds limit.
                return GetNextSocketServer();
            }
            SetIP(socketServerHostList[currentSocket % socketServerHostList.Count]);
            return true;
        }

    }
    /// <summary>
    /// init socket
    /// </summary>
    /// <param name="_delegate"></param>
    public void GetServerHostAndInit(GetServerAndInitDelegate _delegate)
    {
        // initOver doubles as the "init in progress" flag; InitSocketOver clears it. A second call
        // before that is refused, and the new delegate is dropped.
        if (initOver != null)
        {
            Debug.LogError("~~~~~ Warning:  Ping server not over,you try get again");
            return;
        }
        initOver = _delegate;
        if (isDebug)
        {
            web_ip = new IP_Port(localPhpServer, 80);
            isHasWebAddress = true;
            socket_ip = new IP_Port(localSocketServer, 6666);
            isHasSocketAddress = true;
            // Debug mode finishes synchronously, so initOver is cleared here the same way
            // InitSocketOver clears it.
            initOver();
            initOver = null;
        }
        else
        {
            // Clearing both addresses matters: WebTimer treats a null web_ip as "no host answered"
            // and falls back to the static list.
            web_ip = null;
            socket_ip = null;
            // hasGetServerList gates the single server-list request in WebTimer. isRefreshServer
            // false makes a retry re-fetch the list and makes the UI get HidePingServer at the
            // end.
            hasGetServerList = false;
            isRefreshServer = false;
            GetBestWebHost();
        }
    }
    /// <summary>
    /// reset socket server
    /// </summary>
    /// <returns>if return false,can not connect net</returns>
    public bool ResetSocketHost()
    {
        // Refused while a full init is still pending, because that init will run its own socket
        // round.
        if (initOver != null)
        {
            return false;
        }
        else
        {
            currentSocket = 0;
            ipToDomainnameDic.Clear();
            pre_socketIP_weightDic.Clear();
            socketServerHostList.Clear();
            socket_ip = null;
            // Set back to true so GetNextSocketServer fails until the new round has ranked a
            // complete host.
            allSocketServerLostPacket = true;
            // Marks this as a refresh: the UI gets RefreshOver, and the retry tip calls
            // GetBestSocketHost directly instead of fetching the list again.
            isRefreshServer = true;
            GetBestSocketHost();
            return true;
        }
    }


    #endregion
    #region web host
    private bool isHasWebAddress = false;
    private List<WWW> wList = new List<WWW>();
    private IP_Port web_ip;
    private bool isPingingWeb = false;
    private bool isPingingSocket = false;
    private GetServerAndInitDelegate initOver;

    private bool hasGetServerList = false;
    private bool isRefreshServer = false;
    /// <summary>
    /// Decides whether a host string can be parsed directly as an IPv4 literal. When it returns
    /// false, the host goes through DNS instead.
    /// </summary>
    private static bool IsRightIP(string ip)
    {
        // On iOS a string without ':' is never taken as a literal, so plain IPv4 addresses there
        // also go through Dns.GetHostEntry.
        if (!ip.Contains(":"))
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return false;
            }
        }
        if (Regex.IsMatch(ip, "[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}"))
        {
            String[] temps = ip.Split(new char[] { '.' });
            if (temps.Length == 4 || temps.Length == 6)
            {
                if ((int.Parse(temps[0]) < 256) && int.Parse(temps[1]) < 256 & int.Parse(temps[2]) < 256 & int.Parse(temps[3]) < 256)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// One ping round at a time; WebTimer clears isPingingWeb when the round ends.
    /// </summary>
    void GetBestWebHost()
    {
        Debug.Log(("start ping server host !!!!"));
        if (isPingingWeb)
        {
            return;
        }
        isPingingWeb = true;
        isHasWebAddress = false;
        // Host list saved by an earlier GetServersListOver; on first run it is null, and
        // WebDnsToIP then uses httpStaticServersHostList.
        List<IP_Port> ip_dns = LocalData.Read<List<IP_Port>>("HttpServerHostList");
        if (pingWebCallbackList == null)
        {
            pingWebCallbackList = new List<PingWebCallbackClass>();
        }
        else
        {
            pingWebCallbackList.Clear();
        }

        List<IPEndPoint> ip_portList = WebDnsToIP(ip_dns);
        if (ip_portList != null && ip_portList.Count > 0)
        {
            // WebTimer is the only place that closes a web round. Scheduling it 5 s ahead gives
            // the 3 s request timeouts time to finish.
            CancelInvoke("WebTimer");
            Invoke("WebTimer", 5f);
            CheckWebServerAddress(ip_portList);
        }
        else
        {
            // No host could be resolved at all, so the error is logged and the user is sent back
            // to server selection.
            PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName, VersionData.VersionInfo.platform.ToString(), (UserManager.current != null ? UserManager.current.ID : 0), (int)VersionData.VersionInfo.number, "ServerHostManager: GetBestWebHost >> " + GetLanguageString("NO_SERVER_USE"), (string txt1) => { });
            TipsManager.Instance.ShowCommonTips(GetLanguageString("NETWORK_ERROR"), GetLanguageString("NO_SERVER_USE"),
            () =>
            {
                if (ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.Login)
                {
                    ZenretecCreate.main.Logout();
                }
                if (LoginControl.main != null)
                {
                    FenreLin.UI.UIEx.SetText(UIManager.Instance.GetGameObject(PanelEnum.LoginPlane.ToString() + ".Txt_ChooseServer"), GetLanguageString("SELECT_SERVER"));
                    PingServerManager.Instance.DispatchEvent(PingServerEvent.CloseCP.ToString(), null);
                }
            }, null, "", "");
        }
    }

    /// <summary>
    /// Ends a web ping round: stops pending requests, picks the fastest answering host, and on the
    /// first round requests the server list from it.
    /// </summary>
    void WebTimer()
    {
        CancelInvoke("WebTimer");
        isPingingWeb = false;

        // Stops any WWW checks still in flight so their late replies are dropped.
        for (int i = 0; i < wList.Count; i++)
        {
            if (wList[i] != null)
            {
                wList[i].Dispose();
            }

        }
        wList.Clear();

        if (pingWebCallbackList.Count > 0)
        {
            PingWebCallbackClass fastPingCallback = pingWebCallbackList[0];
            List<PingWebCallbackClass> ipList = pingWebCallbackList;
            // Linear scan for the smallest round trip; entries with 2,500,000 and 1,200,000 ticks
            // keep the second (0.12 s).
            for (int i = 1; i < ipList.Count; i++)
            {
                if (fastPingCallback.deltaTime > ipList[i].deltaTime)
                {

                    fastPingCallback = ipList[i];
                }
            }
            // Set before web_ip so any WebCheck1 reply still arriving after this point is ignored.
            isHasWebAddress = true;
            if (fastPingCallback.ipEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
            {
                web_ip = new IP_Port("[" + fastPingCallback.ipEndPoint.Address.ToString() + "]", fastPingCallback.ipEndPoint.Port);
            }
            else
            {
                web_ip = new IP_Port(fastPingCallback.ipEndPoint.Address.ToString(), fastPingCallback.ipEndPoint.Port);
            }
            Debug.Log(("PHP Fast IP " + fastPingCallback.ipEndPoint.Address.ToString() + " " + fastPingCallback.ipEndPoint.Port));
        }
        if (web_ip == null)
        {
            // No host answered in time, so the first built-in host is used and the fallback is
            // reported.
            web_ip = httpStaticServersHostList[0];
            PhpManager.main.SendStopPingHttpServer(web_ip.host + ":" + web_ip.port, "default url");
        }
        int id = 0;
        if (UserManager.current != null)
        {
            id = UserManager.current.ID;
        }
        // Only the first round per init fetches the server list; GetServerHostAndInit resets the
        // flag.
        if (!hasGetServerList)
        {
            hasGetServerList = true;
            PhpManager.main.SendStopPingHttpServer(web_ip.host + ":" + web_ip.port, "success");
            PhpManager.main.GetServerList(id, GetServersListOver);
        }
    }

    /// <summary>
    /// Receives the server-list JSON, caches its HTTP hosts for the next launch, then starts socket
    /// probing.
    /// </summary>
    private void GetServersListOver(string txt)
    {
        if (txt != null && txt != "")
        {
            servers = Json.DeserializeJson<ServerListClass>(txt, false, false);
            if (servers != null)
            {
                List<IP_Port> ip_dns = new List<IP_Port>();
                if (servers.http != null)
                {
                    for (int i = 0; i < servers.http.Count; i++)
                    {
                        // Each http entry is expected as "host:port".
                        string[] ss = servers.http[i].Split(new char[] { ':' });
                        if (ss != null && ss.Length > 0)
                        {
                            IP_Port ip = new IP_Port(ss[0], int.Parse(ss[1]));
                            ip_dns.Add(ip);
                        }
                    }
                    if (ip_dns.Count > 0)
                    {
                        // Saved under the key GetBestWebHost reads, so the next start pings these
                        // hosts instead of the built-in ones.
                        LocalData.Save<List<IP_Port>>("HttpServerHostList", ip_dns);
                    }

                }
            }
            // Runs even if the JSON gave no usable servers object; GetBestSocketHost then falls
            // back to the cached or built-in socket hosts.
            GetBestSocketHost();
        }
        else
        {
            // An empty reply means no server list could be fetched; the only offered action closes
            // the application.
            PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName, VersionData.VersionInfo.platform.ToString(), (UserManager.current != null ? UserManager.current.ID : 0), (int)VersionData.VersionInfo.number, "ServerHostManager: GetServersListOver >> " + GetLanguageString("NETWORK_ERROR_QUIT_GAME"), (string txt1) => { });
            TipsManager.Instance.ShowCommonTips(GetLanguageString("NETWORK_ERROR"), GetLanguageString("NETWORK_ERROR_QUIT_GAME"),
                () =>
                {
                    ZenretecCreate.main.CloseApplication();
                }, null,
                LanguangeEx.Lang(this, PanelEnum.CommonTips, "4"), "", true, false);
        }
    }

    /// <summary>
    /// Turns host entries into endpoints for HTTP pinging. Literal IPs are parsed directly, and
    /// names are resolved with every returned address kept.
    /// </summary>
    public static List<IPEndPoint> WebDnsToIP(List<IP_Port> ip_dnsList)
    {
        if (ip_dnsList == null || ip_dnsList.Count == 0)
        {
            // A null or empty input means "use the built-in list"; the caller's list is not
            // changed.
            ip_dnsList = httpStaticServersHostList;
        }
        List<IPEndPoint> ip_portList = new List<IPEndPoint>();

        foreach (IP_Port i in ip_dnsList)
        {
            if (IsRightIP(i.host))
            {
                IPEndPoint ipEndPoint1 = new IPEndPoint(IPAddress.Parse(i.host), i.port);
                ip_portList.Add(ipEndPoint1);
            }
            else
            {
                // Up to three lookup attempts per name; a name that fails all three adds nothing,
                // and the loop goes on to the next entry.
                for (int retry_time = 3; retry_time > 0; retry_time--)
                {
                    try
                    {
                        IPHostEntry hostInfo1 = Dns.GetHostEntry(i.host);
                        for (int ii = 0; ii < hostInfo1.AddressList.Length; ii++)
                        {
                            IPEndPoint ipEndPoint1 = new IPEndPoint(hostInfo1.AddressList[ii], i.port);
                            ip_portList.Add(ipEndPoint1);
                        }
                        break;
                    }
                    catch
                    {
                        continue;
                    }
                }


            }
        }
        return ip_portList;
    }



    private int countNum = 0;

    /// <summary>
    /// countNum ends equal to the number of checks started. WebCheck counts it down, while
    /// WebCheck1 does not use it.
    /// </summary>
    void CheckWebServerAddress(List<IPEndPoint> ip_portList)
    {
        countNum = 0;
        foreach (IPEndPoint item in ip_portList)
        {
            if (isHasWebAddress)
                break;
            countNum++;
            WebCheck1(item);
        }
    }


    /// <summary>
    /// One successful web check: deltaTime is the round trip in DateTime ticks (100 ns each).
    /// </summary>
    private class PingWebCallbackClass
    {
        public long deltaTime;
        public IPEndPoint ipEndPoint;
        ~PingWebCallbackClass() { ipEndPoint = null; }
        public PingWebCallbackClass(long time, IPEndPoint host)
        {
            deltaTime = time;
            ipEndPoint = host;
        }

    }
    private List<PingWebCallbackClass> pingWebCallbackList;

    /// <summary>
    /// Posts the encrypted Server.connectionTest command to one endpoint. A decrypted "ok" reply
    /// records the round-trip time for WebTimer to compare.
    /// </summary>
    void WebCheck1(IPEndPoint ipEndpoint)
    {
        string js = PhpManager.main.JsonAddToken("{\"cmd\":\"Server.connectionTest\"}");
        // baseKey is sent as the token field and also derives the key used to decrypt the reply,
        // so both sides share it.
        long baseKey = PhpManager.main.GetBaseKey();
        string tempdata = ResourcesEncryption.AES_PHPEncryptAndCompress(js, PhpManager.main.GetKey(baseKey));
        DateTime starttime = DateTime.Now;
        string hostAddress = ipEndpoint.Address.ToString();
        if (ipEndpoint.AddressFamily == AddressFamily.InterNetworkV6)//ipv6
        {
            hostAddress = "[" + ipEndpoint.Address + "]";
        }
        Uri url = null;
        // A malformed address makes the Uri constructor throw; that endpoint is skipped and simply
        // never appears in pingWebCallbackList.
        try
        {
            url = new Uri("http://" + hostAddress + ":" + ipEndpoint.Port + "/zenretec/0.1/actor/cgi1.php?");
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "  http://" + hostAddress + ":" + ipEndpoint.Port + "/zenretec/0.1/actor/cgi1.php?");
            return;
        }
        HTTPRequest request = new HTTPRequest(url, HTTPMethods.Post, true, delegate(HTTPRequest req, HTTPResponse resp)
        {
            // A null response means the request failed or timed out; WebTimer's deadline covers
            // that case.
            if (resp == null)
            {
                return;
            }
            DateTime endtime = DateTime.Now;
            string error = resp.DataAsText;
            // Once WebTimer has picked a host, isHasWebAddress is true and later replies are not
            // recorded.
            if (error != null && error != "" && !isHasWebAddress)
            {
                string reply = ResourcesEncryption.AES_PHPDecryptAndDecompress(error, PhpManager.main.GetKey(baseKey));
                if (reply == "ok")
                {
                    // Example: a request started at 12:00:00.000 and answered at 12:00:00.250
                    // records 2,500,000 ticks.
                    pingWebCallbackList.Add(new PingWebCallbackClass(endtime.Ticks - starttime.Ticks, ipEndpoint));
                }
            }
        });
        request.AddField("zenretec", tempdata);
        request.AddField("token", baseKey.ToString());
        // Both timeouts end before WebTimer's 5 s deadline, so every request has finished or
        // failed by then.
        request.Timeout = TimeSpan.FromSeconds(3);
        request.ConnectTimeout = TimeSpan.FromSeconds(2);
        request.Send();
    }
    /// <summary>
    /// Set once by the first "ok" in WebCheck and never cleared here, so only that first success
    /// triggers WebTimer early.
    /// </summary>
    bool alreadyExistPhp = false;
    /// <summary>
    /// Coroutine form of the web check using WWW; requests are kept in wList so WebTimer and
    /// CleanSocket can dispose them.
    /// </summary>
    IEnumerator WebCheck(IPEndPoint ipEndpoint)
    {
        string js = PhpManager.main.JsonAddToken("{\"cmd\":\"Server.connectionTest\"}");
        long baseKey = PhpManager.main.GetBaseKey();
        string tempdata = ResourcesEncryption.AES_PHPEncryptAndCompress(js, PhpManager.main.GetKey(baseKey));
        DateTime starttime = DateTime.Now;
        string hostAddress = ipEndpoint.Address.ToString();
        if (ipEndpoint.AddressFamily == AddressFamily.InterNetworkV6)//ipv6
        {
            hostAddress = "[" + ipEndpoint.Address + "]";
        }
        string url = "http://" + hostAddress + ":" + ipEndpoint.Port + "/zenretec/0.1/actor/cgi1.php?";
        WWWForm formItem = new WWWForm();
        formItem.AddField("zenretec", tempdata);
        formItem.AddField("token", baseKey.ToString());
        WWW www = new WWW(url, formItem);
        wList.Add(www);
        yield return www;
        wList.Remove(www);
        // The last check to finish, whatever its outcome, ends the round at once and returns
        // before examining its own reply.
        if (--countNum == 0) //last web error 
        {
            CancelInvoke("WebTimer");
            WebTimer();
            yield break;
        }
        DateTime endtime = DateTime.Now;
        if (null == www || !string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        string error = null;
        try
        {
            error = www.text;
        }
        catch
        {
            yield break;
        }
        if (error != null && error != "" && !isHasWebAddress)
        {
            string reply = ResourcesEncryption.AES_PHPDecryptAndDecompress(error, PhpManager.main.GetKey(baseKey));
            if (reply == "ok")
            {
                pingWebCallbackList.Add(new PingWebCallbackClass(endtime.Ticks - starttime.Ticks, ipEndpoint));
                if (!alreadyExistPhp)
                {
                    alreadyExistPhp = true;
                    WebTimer();
                }
            }
        }
    }


    #endregion
    #region ping socket
    /// <summary>
    /// Builds the socket host list, resolves it, tells the ping UI which hosts to show, and starts
    /// one probe connection per endpoint.
    /// </summary>
    private void GetBestSocketHost()
    {
        if (isPingingSocket)
        {
            return;
        }
        // Any status other than 0 is treated as offline, and the only choice offered closes the
        // application.
        if (NetworkStatus.GetStatus() != 0)
        {
            PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName, VersionData.VersionInfo.platform.ToString(), (UserManager.current != null ? UserManager.current.ID : 0), (int)VersionData.VersionInfo.number, "ServerHostManager: GetBestSocketHost >> " + GetLanguageString("NETWORK_ERROR_QUIT_GAME"), (string txt) => { });
            TipsManager.Instance.ShowCommonTips(GetLanguageString("NETWORK_ERROR"), GetLanguageString("NETWORK_ERROR_QUIT_GAME"),
                () =>
                {
                    ZenretecCreate.main.CloseApplication();
                }, null,
                LanguangeEx.Lang(this, PanelEnum.CommonTips, "4"), "");
            return;
        }
        // Counts rounds since the last success or retry. The fifth call in a row shows the timeout
        // tip instead of probing.
        pingSocketTimes++;
        if (pingSocketTimes > 4)
        {
            TimeoutTryagainTip();
            return;
        }
        isPingingSocket = true;
        socket_ip = null;
        isHasSocketAddress = false;
        Debug.Log(("start ping server time:" + pingSocketTimes));
        List<IP_Port> ip_dns = new List<IP_Port>();
        if (servers != null && servers.socket != null)
        {
            for (int i = 0; i < servers.socket.Count; i++)
            {
                string[] ss = servers.socket[i].Split(new char[] { ':' });
                if (ss != null && ss.Length > 0)
                {
                    IP_Port ip = new IP_Port(ss[0], int.Parse(ss[1]));
                    // Missing fields get defaults: weight 0 and the label "Server".
                    if (ss.Length > 2)
                    {
                        ip.weight = int.Parse(ss[2]);
                    }
                    else
                    {
                        ip.weight = 0;
                    }
                    if (ss.Length > 3)
                    {
                        ip.abbr = ss[3];
                    }
                    else
                    {
                        ip.abbr = "Server";
                    }

                    if (ss.Length > 4)
                    {
                        string[] cityArr = ss[4].Split('-');
                        if (cityArr.Length > 1)
                        {
                            ip.city = CommonTools.RemoveNumber(cityArr[1]);
                            ip.country = cityArr[0];
                        }
                        else if (cityArr.Length > 0)
                        {
                            ip.city = "-";
                            ip.country = cityArr[0];
                        }
                        else
                        {
                            ip.city = "-";
                            ip.country = "-";
                        }
                    }
                    else
                    {
                        ip.city = "";
                        ip.country = "";
                    }

                    ip_dns.Add(ip);
                }
            }
        }
        // A non-empty list from the server replaces the cache. Otherwise the cached list is used,
        // and failing that the built-in list.
        if (ip_dns.Count == 0)
        {
            ip_dns = LocalData.Read<List<IP_Port>>("SocketServerHostList");
        }
        else
        {
            LocalData.Save<List<IP_Port>>("SocketServerHostList", ip_dns);
        }
        if (ip_dns == null || ip_dns.Count == 0)
        {
            ip_dns = socketStaticServersHostList;
        }
        pre_socketIP_weightDic.Clear();
        for (int i = 0; i < ip_dns.Count; i++)
        {
            IPEndPoint endpoint = SocketDnsToIP(ip_dns[i]);
            if (endpoint != null)
            {
                // Two names resolving to the same endpoint keep the first weight here, while
                // ipToDomainnameDic keeps the last entry's labels.
                if (!pre_socketIP_weightDic.ContainsKey(endpoint))
                {
                    pre_socketIP_weightDic.Add(endpoint, ip_dns[i].weight);
                }
            }
        }
        if (pre_socketIP_weightDic.Keys != null && pre_socketIP_weightDic.Keys.Count > 0)
        {
            List<string> ips = new List<string>();
            foreach (IPEndPoint item in pre_socketIP_weightDic.Keys)
            {
                // UI labels take the form abbr_port, such as "A1_6666".
                string temp = ipToDomainnameDic[item].abbr + "_" + item.Port;
                ips.Add(temp);
            }
            // isRefreshServer tells the ping UI whether this is the first selection or a refresh.
            PingServerManager.Instance.DispatchEvent(PingServerEvent.StartPSInit.ToString(), new object[] { ips, isRefreshServer });

            CheckSocketServerAddress(new List<IPEndPoint>(pre_socketIP_weightDic.Keys));
        }
        else
        {
            // Nothing resolved: the busy flag is cleared so the retry tip can start a new round.
            TimeoutTryagainTip();
            isPingingSocket = false;
        }
    }
    /// <summary>
    /// Resolves one entry to a single endpoint and records where it came from. Unlike WebDnsToIP,
    /// only the first DNS address is used.
    /// </summary>
    private IPEndPoint SocketDnsToIP(IP_Port ip_dns)
    {

        if (IsRightIP(ip_dns.host))
        {
            IPEndPoint ipEndPoint1 = new IPEndPoint(IPAddress.Parse(ip_dns.host), ip_dns.port);
            if (!ipToDomainnameDic.ContainsKey(ipEndPoint1))
            {
                ipToDomainnameDic.Add(ipEndPoint1, ip_dns);
            }
            else
            {
                ipToDomainnameDic[ipEndPoint1] = ip_dns;
            }
            return ipEndPoint1;
        }
        else
        {
            for (int retry_time = 3; retry_time > 0; retry_time--)
            {
                try
                {
                    IPHostEntry hostInfo1 = Dns.GetHostEntry(ip_dns.host);
                    for (int i = 0; i < hostInfo1.AddressList.Length; i++)
                    {
                        IPEndPoint ipEndPoint1 = new IPEndPoint(hostInfo1.AddressList[i], ip_dns.port);
                        if (!ipToDomainnameDic.ContainsKey(ipEndPoint1))
                        {
                            ipToDomainnameDic.Add(ipEndPoint1, ip_dns);
                        }
                        else
                        {
                            ipToDomainnameDic[ipEndPoint1] = ip_dns;
                        }
                        // Returns on the first address, so the loop body runs at most once per
                        // lookup.
                        return ipEndPoint1;
                    }

                }
                catch
                {
                    continue;
                }
                // Reached only when DNS succeeded with an empty address list; the method then
                // returns null.
                break;
            }

        }
        return null;
    }
    private int startPingTime = 0;
    /// <summary>
    /// Starts the 5 s ranking timer, then one probe per endpoint; all probes share this round's
    /// start time.
    /// </summary>
    private void CheckSocketServerAddress(List<IPEndPoint> ip_portList)
    {
        fastIpEndPoint = null;
        socketServerHostList.Clear();
        // The string form of StartCoroutine is used so StopCoroutine by name can cancel a timer
        // left from an earlier round.
        StopCoroutine("CheckSocketServerCutdownTimer");
        StartCoroutine("CheckSocketServerCutdownTimer");
        // Baseline for every probe's delayTime in SocketConnectCallback, so delays measure time
        // since the round began.
        startPingTime = TimeTool.TickCount;
        // Lets probe loops record replies; the timer sets it back to true when ranking starts.
        stopReceiveCallbackData = false;
        foreach (IPEndPoint item in ip_portList)
        {
            SocketTempClass client = new SocketTempClass();
            client.ip_portList = ip_portList;
            client.endPoint = item;
            threadSocketList.Add(client);
            // ConnectHandle opens the connection for client, and SocketConnectCallback then runs
            // the ping exchange on the same SocketTempClass.
            FenreLin.ThreadProcess.Start(ConnectHandle, client,
               SocketConnectCallback, client);
        }
    }

    /// <summary>
    /// Waits 5 s, then snapshots whatever each probe reached, ranks the hosts, and publishes the
    /// fastest one.
    /// </summary>
    IEnumerator CheckSocketServerCutdownTimer()
    {
        yield return new WaitForSeconds(5);

        foreach (SocketTempClass temp in threadSocketList)
        {

            SocketHostTempClass ss = new SocketHostTempClass(temp, ipToDomainnameDic[temp.endPoint]);
            socketServerHostList.Add(ss);
        }
        if (socketServerHostList != null && socketServerHostList.Count > 0)
        {
            // Probe loops break on their next message, so counts no longer change while ranking
            // runs.
            stopReceiveCallbackData = true;
            CheckLostPacketServer();

            if (fastIpEndPoint != null)
            {
                isHasSocketAddress = true;
                isPingingSocket = false;
                socket_ip = new IP_Port(fastIpEndPoint.Address.ToString(), fastIpEndPoint.Port);
                // socketServerHostList[0] is the host fastIpEndPoint came from, so the label
                // matches the chosen address.
                socket_ip.abbr = socketServerHostList[0].info.abbr;
                Debug.Log("~PING SOCKET OVER[ host:" + fastIpEndPoint.Address + ":" + fastIpEndPoint.Port + "]");
                PhpManager.main.SendStopPingSocketServer(fastIpEndPoint.Address + ":" + fastIpEndPoint.Port, "success");
                // Repeats the highlight event 30 times at 0.1 s, about three seconds, before the
                // ping UI is closed.
                for (int i = 0; i < 30; i++)
                {
                    yield return new WaitForSeconds(0.1f);
                    PingServerManager.Instance.DispatchEvent(PingServerEvent.ShowFastServerImage.ToString(), ipToDomainnameDic[fastIpEndPoint].abbr);
                }
                if (isRefreshServer)
                {
                    PingServerManager.Instance.DispatchEvent(PingServerEvent.RefreshOver.ToString(), null);
                }
                else
                {
                    PingServerManager.Instance.DispatchEvent(PingServerEvent.HidePingServer.ToString(), null);
                }
                // Resets the round counter and fires the init delegate, if one is waiting.
                InitSocketOver();
            }
            else
            {
                TimeoutTryagainTip();
            }
        }
    }

    /// <summary>
    /// Applies weights, splits hosts into complete (all 10 replies) and lossy, sorts each group,
    /// and takes the first host as the fastest.
    /// </summary>
    private void CheckLostPacketServer()
    {
        List<SocketHostTempClass> weightedHosts = new List<SocketHostTempClass>();

        for (int i = 0; i < socketServerHostList.Count; i++)
        {
            if (socketServerHostList[i] != null && socketServerHostList[i].ipEndPoint != null && pre_socketIP_weightDic.ContainsKey(socketServerHostList[i].ipEndPoint))
            {
                // Weight is a bonus subtracted from the measured delay. Example: delay 120 with
                // weight 30 ranks as 90.
                int weight = pre_socketIP_weightDic[socketServerHostList[i].ipEndPoint];
                if (socketServerHostList[i].delayTime > weight)
                {
                    socketServerHostList[i].delayTime -= weight;
                }
                else
                {
                    // A host whose delay does not exceed its weight is pushed back to 999.
                    // Example: delay 20 with weight 30, or a host that never replied, with delay 0
                    // and weight 0.
                    socketServerHostList[i].delayTime = 999;
                }
                weightedHosts.Add(socketServerHostList[i]);
            }
        }
        socketServerHostList = weightedHosts;

        List<SocketHostTempClass> completeHosts = new List<SocketHostTempClass>();
        List<SocketHostTempClass> lossyHosts = new List<SocketHostTempClass>();

        foreach (SocketHostTempClass item in socketServerHostList)
        {
            // quality 10 means callbackCount reached the loop's limit of ten replies.
            if (item.quality == 10)
            {
                completeHosts.Add(item);
            }
            else
            {
                lossyHosts.Add(item);
            }

        }

        if (completeHosts.Count > 0)
        {
            // Complete hosts are ranked by adjusted delay, and their presence clears the "all
            // lost" flag that GetNextSocketServer checks.
            completeHosts = completeHosts.OrderBy(s => s.delayTime).ToList();
            allSocketServerLostPacket = false;
        }

        if (lossyHosts.Count > 0)
        {
            // Lossy hosts are ranked by how many replies they got, ignoring delay.
            lossyHosts = lossyHosts.OrderByDescending(s => s.quality).ToList();
        }
        socketServerHostList = completeHosts;
        socketServerHostList.AddRange(lossyHosts);
        // Even when every host is lossy, the first one becomes fastIpEndPoint, so a round with any
        // host always selects one.
        if (fastIpEndPoint == null && socketServerHostList.Count > 0)
        {
            fastIpEndPoint = socketServerHostList[0].ipEndPoint;
            currentSocket = 0;
        }
        PingServerManager.Instance.DispatchEvent(PingServerEvent.InstanceServersList.ToString(), null);
        // Closes all probe sockets and empties threadSocketList for the next round.
        CleanSocket();
    }
    #endregion
    //##############ping socket callback#####################
    #region ping socket callback
    IPEndPoint fastIpEndPoint = null;
    /// <summary>
    /// Opens a blocking TCP connection for one probe. On failure socket is set to null, which makes
    /// SocketConnectCallback return at once.
    /// </summary>
    private void ConnectHandle(object param)
    {
        SocketTempClass Temp = param as SocketTempClass;
        IPEndPoint ip_port = Temp.endPoint;
        // Uses the endpoint's own address family so IPv6 endpoints get an IPv6 socket.
        Temp.socket = new Socket(Temp.endPoint.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        Temp.socket.ReceiveTimeout = 2000;
        Temp.socket.SendTimeout = 1000;

        try
        {
            Temp.socket.Connect(ip_port);
        }
        catch (Exception e)
        {
            Temp.socket.Close();
            Temp.socket = null;
            Debug.Log("FALSE == asyncConnect.IsCompleted socket IP" + e.Message);
        }

    }
    /// <summary>
    /// Runs the probe exchange: answers the greeting, sends up to nine Server.ping messages, and
    /// counts replies and heartbeats until ten replies, a stop flag, an error, or 1000 loop turns.
    /// </summary>
    private void SocketConnectCallback(object state)
    {
        SocketTempClass Temp = state as SocketTempClass;

        Socket Temp_socket = Temp.socket;
        if (Temp_socket == null)
            return;
        // Another round already chose a host, so this probe is closed unused.
        if (isHasSocketAddress)
        {
            Temp_socket.Close();
            return;
        }

        // Local start time for heartbeat averaging, set when the greeting arrives; it is separate
        // from the field that times ping replies.
        int startPingTime = 0;
        int heartbeatCount = 1000;
        while (Temp != null && Temp.socket != null && Temp.socket.Connected && !isHasSocketAddress && heartbeatCount > 0)
        {
            heartbeatCount--;
            try
            {
                byte[] aa = new byte[4];
                // Each message is a 4-byte length read with BitConverter, the same layout
                // SendPingSync writes.
                Temp.socket.Receive(aa, 0, 4, SocketFlags.None);
                int count = BitConverter.ToInt32(aa, 0);
                // No expected reply is longer than the greeting, so a longer length is read off
                // and skipped, keeping the stream aligned for the next prefix.
                if (count > maxPingMessageLength)
                {
                    //longer than any ping reply, read past it without keeping it
                    DiscardReceived(Temp.socket, count);
                    continue;
                }
                if (count > 0)
                {
                    byte[] byteCount = new byte[count];
                    int myIntCount = 0;
                    int myIntReceiveCount = 0;
                    int countCycle = 0;
                    // Receive can return fewer bytes than asked, so reading repeats until the body
                    // is complete, with a 1000-read cap.
                    while (myIntCount < count && !isHasSocketAddress && countCycle < 1000)
                    {
                        countCycle++;
                        myIntReceiveCount = Temp.socket.Receive(byteCount, myIntCount, count - myIntCount, SocketFlags.None);
                        myIntCount += myIntReceiveCount;
                    }

                    string reply = Encoding.Default.GetString(byteCount);

                    if (!stopReceiveCallbackData)
                    {
                        // The greeting and "[1]" replies both count toward the ten that decide
                        // quality.
                        if (reply == "{\"cmd\":\"User.connect\"}" || reply == "[1]")
                        {
                            //First comming
                            if (reply == "{\"cmd\":\"User.connect\"}")
                            {
                                // The greeting is answered with a framed single byte 1 before ping
                                // messages begin.
                                SendPingSync(new byte[1] { 1 }, Temp_socket);
                                startPingTime = TimeTool.TickCount;
                            }


                            Temp.callbackCount++;

                            if (ipToDomainnameDic.ContainsKey(Temp.endPoint))
                            {
                                // Progress text for the ping UI, such as
                                // "PingServer_A1_6666_3_10]" for the third reply of ten.
                                MessagePassing.SendMessages("Show Ping UI", "PingServer_" + ipToDomainnameDic[Temp.endPoint].abbr + "_" + Temp.endPoint.Port + "_" + Temp.callbackCount + "_" + 10 + "]");
                            }

                            if (Temp.callbackCount < 10)
                            {
                                // Average time per reply since the round began. Example: a third
                                // reply 300 ticks after start gives a delay of 100.
                                Temp.delayTime = (TimeTool.TickCount - this.startPingTime) / Temp.callbackCount;
                                byte[] sendMessage = System.Text.Encoding.UTF8.GetBytes("{\"cmd\":\"Server.ping\"}");
                                SendPingSync(sendMessage, Temp_socket);
                                continue;

                            }
                            else
                            {
                                // The tenth reply ends the probe; for example, 800 ticks since
                                // round start gives a delay of 80.
                                Temp.delayTime = (TimeTool.TickCount - this.startPingTime) / 10;
                                break;
                            }

                        }
                        else if (reply == "1")//this is heartbeat
                        {
                            // "1" is counted as a heartbeat and averaged against the local start
                            // time, not the round start.
                            Temp.HeartcallbackCount++;
                            Temp.heartbeatDelayTime = (TimeTool.TickCount - startPingTime) / Temp.HeartcallbackCount;
                        }
                    }
                    else
                    {
                        // Ranking has begun, so this probe stops reading.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("[" + Temp.endPoint.Address + "] can not use" + e.Message);
                break;
            }
        }

        // The probe socket is closed however the loop ended.
        Temp_socket.Close();
        Temp_socket = null;

    }

    /// <summary>
    /// Byte length of the greeting JSON, the longest reply the probe loop expects.
    /// </summary>
    private static readonly int maxPingMessageLength = Encoding.UTF8.GetByteCount("{\"cmd\":\"User.connect\"}");

    /// <summary>
    /// Reads and drops count bytes in 4 KB chunks. It stops early if the connection closes or a
    /// host has already been chosen.
    /// </summary>
    private void DiscardReceived(Socket mSocket, int count)
    {
        byte[] buffer = new byte[4096];
        int received = 0;
        while (received < count && !isHasSocketAddress)
        {
            int n = mSocket.Receive(buffer, 0, Math.Min(buffer.Length, count - received), SocketFlags.None);
            if (n <= 0)
            {
                break;
            }
            received += n;
        }
    }

    /// <summary>
    /// socket同步发送数据
    /// </summary>
    /// <param name="msg"></param>
    private void SendPingSync(byte[] msg, Socket mSocket)
    {
        if (mSocket == null)
        {
            return;
        }
        if (!mSocket.Connected)
        {
            mSocket.Close();
            mSocket = null;
            return;
        }
        byte[] data = BitConverter.GetBytes(msg.Length);
        byte[] returnData = new byte[data.Length + msg.Length];
        data.CopyTo(returnData, 0);
        msg.CopyTo(returnData, data.Length);
        try
        {
            mSocket.Send(returnData);
        }
        catch (Exception e)
        {
            Debug.Log(e);
            mSocket.Close();
            mSocket = null;
        }
    }
    #endregion
    /// <summary>
    /// All tip texts come from the TipText panel of the language tables.
    /// </summary>
    private string GetLanguageString(string key)
    {
        return LanguangeEx.Lang(this, PanelEnum.TipText, key);
    }
    /// <summary>
    /// Logs the timeout and asks the user whether to retry socket selection; declining closes the
    /// application.
    /// </summary>
    void TimeoutTryagainTip()
    {
        PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName, VersionData.VersionInfo.platform.ToString(), (UserManager.current != null ? UserManager.current.ID : 0), (int)VersionData.VersionInfo.number, "ServerHostManager: TimeoutTryagainTip >> " + GetLanguageString("DO_YOU_WANT_TRY_AGAIN"), (string txt1) => { });
        TipsManager.Instance.ShowCommonTips(GetLanguageString("TIME_OUT"), GetLanguageString("DO_YOU_WANT_TRY_AGAIN"),
        () =>
        {
            // Retry clears the round counter and busy flag, so GetBestSocketHost is allowed to run
            // again.
            pingSocketTimes = 0;
            isPingingSocket = false;
            CleanSocket();
            int id = 0;
            if (UserManager.current != null)
            {
                id = UserManager.current.ID;
            }
            // A first-time selection fetches the server list again; a refresh only re-probes the
            // hosts already known.
            if (!isRefreshServer)
            {
                PhpManager.main.GetServerList(id, GetServersListOver);
            }
            else
            {
                GetBestSocketHost();
            }

        }, () =>
        {
            ZenretecCreate.main.CloseApplication();
        },
        LanguangeEx.Lang(this, PanelEnum.CommonTips, "4"), LanguangeEx.Lang(this, PanelEnum.CommonTips, "5"));
    }

    /// <summary>
    /// Finishes a successful selection; clearing initOver lets GetServerHostAndInit and
    /// ResetSocketHost be called again.
    /// </summary>
    private void InitSocketOver()
    {
        pingSocketTimes = 0;
        if (initOver != null)
        {
            initOver();
            initOver = null;
        }
    }

    /// <summary>
    /// Closes probe sockets and empties every list and reference when the component is destroyed,
    /// including the static instance.
    /// </summary>
    void OnDestroy()
    {

        CleanSocket();
        servers = null;
        instance = null;
        initOver = null;
        fastIpEndPoint = null;
        web_ip = socket_ip = null;
        if (wList != null)
            wList.Clear();
        if (threadSocketList != null)
            threadSocketList.Clear();
        if (ipToDomainnameDic != null)
            ipToDomainnameDic.Clear();
        if (pingWebCallbackList != null)
            pingWebCallbackList.Clear();
        if (socketServerHostList != null)
            socketServerHostList.Clear();
        if (pre_socketIP_weightDic != null)
            pre_socketIP_weightDic.Clear();
        if (socketStaticServersHostList != null)
        {
            socketStaticServersHostList.Clear();
        }
    }

    /// <summary>
    /// Closes every probe socket still open, cancels a pending WebTimer, and disposes outstanding
    /// WWW checks.
    /// </summary>
    void CleanSocket()
    {
        for (int i = 0; i < threadSocketList.Count; i++)
        {
            if (threadSocketList[i].socket != null)
            {
                try
                {
                    threadSocketList[i].socket.Close();
                    threadSocketList[i].socket = null;
                }
                catch (Exception e)
                {
                    Debug.LogError("Close socket error:[" + e.Message + "]");
                }
            }
        }

        threadSocketList.Clear();
        CancelInvoke("WebTimer");
        for (int i = 0; i < wList.Count; i++)
        {
            if (wList[i] != null)
            {
                wList[i].Dispose();
            }
        }
        wList.Clear();
    }

    private class SocketDelayClass
    {
        public int count;
        public int totalTime;
        public SocketDelayClass(int _count, int _time)
        {
            count = _count;
            totalTime = _time;
        }
    }

    /// <summary>
    /// Forces phpAddress to use defaultIP even when a host was chosen by pinging.
    /// </summary>
    public bool useDefaultHttpIP = false;

    //########################################################
    #region class SocketHostClass
    public class SocketTempClass
    {
        public List<IPEndPoint> ip_portList;
        public IPEndPoint endPoint;
        public Socket socket;
        //第一次初始化时收到的包数  可能有的不能用就这里收到的包比较少
        public int weight;

        /// <summary>
        /// Count of greeting and "[1]" replies received, from 0 to 10.
        /// </summary>
        public int callbackCount;
        public int HeartcallbackCount;
        public int delayTime;
        public int heartbeatDelayTime;
        public SocketTempClass()
        {
            callbackCount = 0;
            HeartcallbackCount = 0;
            delayTime = 0;
            heartbeatDelayTime = 0;
        }
    }
    /// <summary>
    /// Probes of the current round. CheckSocketServerCutdownTimer reads it, and CleanSocket closes
    /// and empties it.
    /// </summary>
    private List<SocketTempClass> threadSocketList = new List<SocketTempClass>();
    #endregion

    #region Variate
    /// <summary>
    /// Rounds started since the last success or retry; GetBestSocketHost stops at more than four.
    /// </summary>
    private int pingSocketTimes = 0;

    /// <summary>
    /// Last parsed server list; null until GetServersListOver succeeds, and the Test_url and
    /// Source_url fallbacks apply until then.
    /// </summary>
    ServerListClass servers = null;
    /// <summary>
    /// Set once a socket host is chosen; probe loops and DiscardReceived check it to stop early.
    /// </summary>
    bool isHasSocketAddress = false;
    /// <summary>
    /// Starts true; CheckSocketServerAddress sets it to false while probes may record replies.
    /// </summary>
    bool stopReceiveCallbackData = true;
    #endregion
    #region [Values need unregister after being used]
    /// <summary>
    /// Callback type for GetServerHostAndInit, called once a socket host has been chosen.
    /// </summary>
    public delegate void GetServerAndInitDelegate();
    #endregion
}
