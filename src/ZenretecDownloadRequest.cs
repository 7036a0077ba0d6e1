/*
 * Holds the state of one download: its target, its progress and how it ended. RestRecord resets
 * the counters before each attempt, AddSpeed records incoming bytes, CheckSpeed fails the download
 * after a stall, and GetDetail sums it up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// State of one download run by DownloadManager: what to fetch, where it goes, how far it got,
/// how it ended, and the stall check that stops a download receiving no data.
/// </summary>
public class ZenretecDownloadRequest
{
    private const float StallTimeout = 30f;

    public string url;
    public string savePath;
    public List<string> savePathLs;
    public List<string> resPathLs;
    public bool useBreakPoint;
    public long progress;
    public string error;
    public bool isSucceed;
    public bool isCompleted;
    public UnityWebRequest unityWebRequest;
    public Action<long, long, string> OnDownloadProgress;
    public Action<bool, string, long> OnDownloadOver;

    private float startTime;
    private float lastReceiveTime;
    private long receivedBytes;

    public ZenretecDownloadRequest()
    {
        startTime = Time.realtimeSinceStartup;
        lastReceiveTime = startTime;
    }

    /// <summary>
    /// With useBreakPoint, progress starts at the size of the partial file already at savePath, so
    /// a resumed download counts from there.
    /// </summary>
    public void RestRecord()
    {
        progress = 0;
        if (useBreakPoint && !string.IsNullOrEmpty(savePath) && File.Exists(savePath))
        {
            progress = new FileInfo(savePath).Length;
        }
        error = null;
        isSucceed = false;
        receivedBytes = 0;
        // Restarting both clocks keeps an earlier attempt's idle time from tripping CheckSpeed on
        // the retry.
        startTime = Time.realtimeSinceStartup;
        lastReceiveTime = startTime;
    }

    public void AddSpeed(long bytes)
    {
        // Zero or negative counts leave lastReceiveTime unchanged, so they never hold off the
        // stall check.
        if (bytes > 0)
        {
            receivedBytes += bytes;
            lastReceiveTime = Time.realtimeSinceStartup;
        }
    }

    public bool CheckSpeed()
    {
        float idle = Time.realtimeSinceStartup - lastReceiveTime;
        if (idle > StallTimeout)
        {
            error = string.Format("no data received for {0:F0}s", idle);
            return false;
        }
        return true;
    }

    public string GetDetail()
    {
        float elapsed = Time.realtimeSinceStartup - startTime;
        // Only this attempt's bytes count: 2,048,000 bytes over 10 s gives 200 KB/s, and zero
        // elapsed gives 0 instead of dividing by zero.
        float speed = elapsed > 0f ? receivedBytes / 1024f / elapsed : 0f;
        return string.Format("progress:{0}B,time:{1:F1}s,speed:{2:F1}KB/s", progress, elapsed, speed);
    }
}
