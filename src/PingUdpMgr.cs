/*
 * Runs UDP ping jobs. Ping builds a PingUDPClass, adds it to the list and starts a thread that
 * connects its socket and records matching replies. A coroutine started in OnEnable checks every
 * job at the end of each frame. It sends the next probe once the previous one is answered or two
 * seconds old. When maxSentCount probes are out and the last one is answered or has timed out, it
 * reports the averaged delay through the job's callback, clears the job and removes it from the
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UdpProtocol;
using UnityEngine;
using Object = System.Object;

/// <summary>
/// 调用计算机上是否ping通 ，无ip  socket可直接调用
/// </summary>
public class PingUdpMgr : MonoBehaviour
{
    /// <summary>
    /// Probe count handed to each new job as its maxSentCount.
    /// </summary>
    public int PING_COUNT = 5;
    private static PingUdpMgr instance;
    List<PingUDPClass> pingDic = new List<PingUDPClass>();

    /// <summary>
    /// Lazily finds the host GameObject or creates one and parents it under ZenretecCreate.main. An
    /// existing component is reused before a new one is added.
    /// </summary>
    public static PingUdpMgr Instance
    {
        get
        {
            if (instance == null)
            {
                var go = GameObject.Find("ZenretecCreate/PingUDP");
                if (go == null)
                {
                    go = new GameObject("PingUDP");
                }
                go.transform.SetParent(ZenretecCreate.main.transform);
                instance = go.GetComponent<PingUdpMgr>();
                if (instance == null)
                {
                    instance = go.AddComponent<PingUdpMgr>();
                    Debug.Log("[PingUdpMgr.Instance]");
                }
            }

            return instance;
        }
    }
    

    public void OnDisable()
    {
        Debug.Log("pingudpmgr on OnDisable");
    }

    void OnEnable()
    {
        Debug.Log("pingudpmgr on OnEnable");
        StartCoroutine("StartPingCoroutine");
    }

    IEnumerator StartPingCoroutine()
    {
        // The same WaitForEndOfFrame is reused, so the loop runs once per frame without allocating
        // a new yield instruction.
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        // Finished jobs are gathered here and removed after the index loop, so the list is never
        // changed while it is walked.
        List<PingUDPClass> tempList = new List<PingUDPClass>();
        int dicCount = 0;
        while (true)
        {
            yield return wait;
            dicCount = pingDic.Count;
            if (dicCount > 0)
            {
                tempList.Clear();
                for (int i = 0; i < dicCount; i++)
                {
                    PingUDPClass pingUdp = pingDic[i];
                    if (pingUdp != null)
                    {
                        // startTime starts at 0 and waiteRec at true, so a job's first probe goes
                        // out once TimeTool.TickCount exceeds 2000. Later probes follow either a
                        // reply or a two-second timeout.
                        if (pingUdp.sendCount < pingUdp.maxSentCount)
                        {
                            if ((TimeTool.TickCount - pingUdp.startTime > 2000) || !pingUdp.waiteRec)
                            {
                                pingUdp.Send();
                            }
                        }
                        else if ((TimeTool.TickCount - pingUdp.startTime > 2000) || !pingUdp.waiteRec)
                        {
                            // Reached once sendCount has reached maxSentCount and the last probe
                            // is answered or two seconds old. The result carries the mean delay,
                            // the probes sent and the replies received, e.g. 5 sent and 3
                            // answered.
                            UDPServerDelayClass delay = new UDPServerDelayClass(pingUdp.getDelay(),pingUdp.hostname,pingUdp.port,(int)pingUdp.sendCount,pingUdp.delayList.Count);
                            // A delegate bound to a static method has a null Target, so such a
                            // callback is not invoked here.
                            if (pingUdp.callbackDelay != null && pingUdp.callbackDelay.Target != null)
                            {
                                pingUdp.callbackDelay(delay);
                            }

                            // Stops the job's thread and closes its socket before the job leaves
                            // the list.
                            pingUdp.Clear();
                            tempList.Add(pingUdp);
                        }
                    }
                }

                if (tempList.Count > 0)
                {
                    foreach (var pi in tempList)
                    {
                        pingDic.Remove(pi);
                    }

                    tempList.Clear();
                }
            }
        }

    }

    /// <summary>
    /// ping方法
    /// </summary>
    public void Ping(String hostName,int port,Action<UDPServerDelayClass> callbackDelay)
    {
        // Each call makes an independent job, so two calls for the same host run two jobs and two
        // callbacks.
        PingUDPClass udpPing = new PingUDPClass(hostName,port,PING_COUNT);
        udpPing.callbackDelay = callbackDelay;
        
        pingDic.Add(udpPing);
        //开启线程
        udpPing.thread = FenreLin.ThreadProcess.StartSingle(new ParameterizedThreadStart(PingUDPThread), udpPing, System.Threading.ThreadPriority.Normal, true);
    }


    void PingUDPThread(object data)
    {
        // Runs on the job's own thread. If Connect fails the thread returns at once, and the
        // coroutine keeps counting attempts and finally reports 999 with no replies.
        PingUDPClass pingUDP = data as PingUDPClass;
        
       if(pingUDP.Connect())
        {
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            List<byte> myCache = new List<byte>();
            // Receive errors are swallowed and the loop checks again, so it ends only once Clear
            // has nulled udpClient.
            while (pingUDP.udpClient != null)
            {
                try
                {
                    byte[] bytes = pingUDP.udpClient.Receive(ref remote);


                    int len;
                    // Bytes kept from an earlier datagram are placed in front of the new one
                    // before the length prefix is read.
                    if (myCache.Count > 0)
                    {
                        Debug.LogError("Lianbaola 11111");
                        byte[] cache = myCache.ToArray();
                        byte[] newBytes = new byte[bytes.Length+myCache.Count];
                        Array.Copy(cache, newBytes,cache.Length);
                        Array.Copy(bytes, 0, newBytes, cache.Length,bytes.Length);
                        myCache.Clear();
                        bytes = new byte[newBytes.Length];
                        Array.Copy(newBytes,bytes,newBytes.Length);
                    }
					// The first four bytes give the length of what follows. A negative value
					// discards everything cached.
					len = BitConverter.ToInt32(bytes, 0);
                    if (len < 0)
                    {
                        myCache.Clear();
                        continue;
                    }

                    // Fewer bytes than announced: the whole buffer is kept so a later datagram can
                    // complete it.
                    if (len > bytes.Length-4)
                    {
                        Debug.LogError("Lianbaola 22222");
                        foreach (var b in bytes)
                        {
                            myCache.Add(b);
                        }
                    }
                    else if (len < bytes.Length-4)
                    {
                        // More bytes than announced: the surplus after len + 4 is cached and only
                        // the first frame is kept. For example, 10 bytes with len 2 keep 6 and
                        // cache 4.
                        Debug.LogError("Lianbao 33333");
                        byte[] _bytes = new byte[bytes.Length - 4 - len];
                        Array.Copy(bytes,len+4,_bytes,0, bytes.Length - 4 - len);
                        foreach (var b in _bytes)
                        {
                            myCache.Add(b);
                        }

						byte[] bytes_low = new byte[len+4];
                        Array.Copy(bytes,0,bytes_low,0,len+4);
                        bytes = bytes_low;

                    }

                    // A reply counts only if it is six bytes and echoes the probe now outstanding,
                    // so replies to older probes are ignored.
                    if (bytes != null && bytes.Length == 6 )
                    {
                        if (pingUDP.sendCount == bytes[5])
                        {
                            // Round trip since the matching Send. Clearing waiteRec lets the
                            // coroutine send the next probe on its next frame.
                            int ms = TimeTool.TickCount - pingUDP.startTime;
                            pingUDP.waiteRec = false;
                            pingUDP.delayList.Add(ms);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    public void OnApplicationQuit()
    {
        ClearPingUdp();
    }

    public void OnDestroy()
    {
        Debug.Log("[PingUdpMgr.Instance] OnDestroy");
        ClearPingUdp();
        // Resetting the static lets Instance build a fresh manager later.
        instance = null;
        if (pingDic != null)
        {
            pingDic.Clear();
        }
    }


    /// <summary>
    /// Stops every job's thread and socket without invoking any callback, then empties the list.
    /// </summary>
    public void ClearPingUdp()
    {
        WDebug.Log("~~~~~~~~~~~~~~~~~~~~ clear ping dic");
        if (pingDic.Count > 0)
        {
            foreach (PingUDPClass e in pingDic)
            {
                e.Clear();
            }

            pingDic.Clear();
        }
    }
    
}
