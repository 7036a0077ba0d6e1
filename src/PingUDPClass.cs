/*
 * Runs one UDP ping against a host and port. Connect resolves the host and connects a UdpClient,
 * and Send writes small numbered probes. The receiving thread in PingUdpMgr records each reply's
 * round-trip time into delayList, and getDelay averages those times. sendCount, startTime and
 * waiteRec are read and written by both the sender and that thread. Clear stops the thread and
 * closes the socket.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using UdpProtocol;
using UnityEngine;
using WebSocketSharp;
using Object = System.Object;

public class PingUDPClass
{
    
    public UdpClient udpClient;
    public Thread thread;
    public String hostname = "";
    public Action<UDPServerDelayClass> callbackDelay;
    IPEndPoint endPoint;
    /// <summary>
    /// Number of the last probe sent. It comes back in the reply's sixth byte and also counts
    /// attempts against maxSentCount.
    /// </summary>
    public Byte sendCount = 0;
    public int maxSentCount;
    public int startTime = 0;
    /// <summary>
    /// True while a probe is outstanding. The receive thread clears it on a matching reply so the
    /// next probe need not wait for the timeout.
    /// </summary>
    public bool waiteRec = true;
    public List<int> delayList = new List<int>();
    public int port;
    bool isConnected;

    ~PingUDPClass()
    {
        thread = null;
        endPoint = null;
        udpClient = null;
        callbackDelay = null;

        if (delayList != null)
        {
            delayList.Clear();
        }
    }

    public PingUDPClass(string _hostName,int _Port,int maxSentCount = 5)
    {
        this.hostname = _hostName;
        this.port = _Port;
        this.maxSentCount = maxSentCount;
    }

    public bool Connect()
    {
        if(string.IsNullOrEmpty(hostname)||port<=0)
        {
            Debug.Log("[PingUDPClass]: hostName or port is empty.");
            return false;
        } 
        string ip_str = "------[PingUDPClass]: hostName: " + hostname + " ,port:"+port.ToString()+"-----";
        WDebug.Log(ip_str);

        try
        {
            // Only the first DNS address is used. getIPType may replace the address string and
            // family, and the socket is created with the family it returns.
            IPEndPoint serverInfo = new IPEndPoint(Dns.GetHostEntry(hostname).AddressList[0], port);
            string ip = serverInfo.Address.ToString();
            AddressFamily fimaly = serverInfo.AddressFamily;
            ZenretecTools.getIPType(ip, port.ToString(), out ip, out fimaly);
            endPoint = new IPEndPoint(IPAddress.Parse(ip), port);
            udpClient = new UdpClient(fimaly);
            ip_str = "start connect " + fimaly.ToString() + "_ ip:" + ip + "_ port:"+port +"_"+ endPoint.AddressFamily.ToString();
            // Connecting fixes the remote end, so Send passes only the buffer. On any failure
            // isConnected stays false and Send merely counts the attempt.
            udpClient.Connect(endPoint);
            ip_str += ",end connect.";
        }
        catch (Exception e)
        {
            Debug.LogError(ip_str +", error:"+ e.Message+",");
            return false;
        }
        
        isConnected = true;
        WDebug.Log(ip_str);
        return true;
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    public void Send()
    {
        // Wraps the byte counter: 255 goes back to 0 and is then bumped to 1, so probe numbers run
        // 1 to 255.
        if (sendCount == 255)
            sendCount = 0;
        sendCount++;
        // The count and time are updated even when not connected, so attempts made before Connect
        // succeeds still use up maxSentCount.
        startTime = TimeTool.TickCount;
        if (!isConnected)
        {
            return;
        }

        try
        {
            // Probe layout: four-byte length 2, then the first BitConverter byte of the short 1,
            // then the first byte of sendCount's short, six bytes in all.
            byte[] bytes = new byte[6];
            Array.Copy(BitConverter.GetBytes(2), bytes, 4);
            Array.Copy(BitConverter.GetBytes((short)1), 0, bytes, 4, 1);
            Array.Copy(BitConverter.GetBytes((short)sendCount), 0, bytes, 5, 1);
            waiteRec = true;
            udpClient.Send(bytes, bytes.Length);
        }
        catch (Exception e)
        {
            Debug.Log("[PingUDPClass.Send] " +e.Message);
            
        }
    }



    public int getDelay()
    {
        // Integer mean of the recorded delays, or 999 when no reply arrived. For example 40, 50
        // and 61 sum to 151 and give 50.
        int delay = 999;
        if (delayList.Count > 0)
        {
            int temp = 0;
            foreach (int item in delayList)
            {
                temp += item;
            }

            delay = temp / delayList.Count;
        }

        return delay;
    }

    public void Clear()
    {
        if (thread != null)
        {
            // Nulling the client below also ends the receive loop, which runs only while udpClient
            // is not null.
            thread.Interrupt();
            thread.Abort();
            thread = null;
        }

        if (udpClient != null)
        {
            udpClient.Close();
            udpClient = null;
        }
    }
}
