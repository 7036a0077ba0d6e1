/*
 * Starts downloads as coroutines: a file or combined-pack download is wrapped in _Run and
 * registered in requests under a key (the url, or the joined resource list), and a new request
 * with a key already in use aborts the earlier one. When the inner download ends, _Run drops its
 * entry only if it is still the registered one, marks the request completed, builds the error text
 * and length, disposes the web request and calls the over callback. Abort stops the outer
 * coroutine before _Run reaches its callback. Text downloads are not registered, so nothing here
 * can abort them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Runs HTTP downloads as coroutines: single files (optionally resumed), combined resource packs
/// and text files. Running file downloads are kept by key so they can be aborted.
/// </summary>
public class DownloadManager : SingletonBehaviour<DownloadManager>
{
    /// <summary>
    /// Keeps the request and its coroutine together so Abort can stop both; _Run compares instances
    /// to tell its own entry from a later one under the same key.
    /// </summary>
    private class RunningRequest
    {
        public ZenretecDownloadRequest request;
        public Coroutine coroutine;
    }

    public bool debug;

    private readonly Dictionary<string, RunningRequest> requests = new Dictionary<string, RunningRequest>();

    public Coroutine DownloadFileByUnityWebRequest(string url, string savePath, Action<bool, string, long> over, Action<long, long, string> progress = null, bool useBreakPoint = false)
    {
        ZenretecDownloadRequest wdr = new ZenretecDownloadRequest();
        wdr.url = url;
        wdr.savePath = savePath;
        wdr.useBreakPoint = useBreakPoint;
        wdr.OnDownloadProgress = progress;
        wdr.OnDownloadOver = over;
        if (debug)
        {
            Debug.LogFormat("[DownloadManager.DownloadFileByUnityWebRequest] url:{0},savePath:{1},breakPoint:{2}", url, savePath, useBreakPoint);
        }
        // The url is the key, so starting the same url again aborts the running download of it.
        return Run(url, wdr, new UWebRequest().DownloadFile(wdr, useBreakPoint));
    }

    public Coroutine ResourcesCombinedDownloadByWWWRequest(string url, List<string> res, List<string> savePaths, Action<bool, string, long> over, Action<long, long, string> progress, int timeout, int rwTimeout)
    {
        // The joined list is both the key and what the combined request is given; the same files
        // in a different order make a different key.
        string files = string.Join(";", res.ToArray());
        ZenretecDownloadRequest wdr = new ZenretecDownloadRequest();
        wdr.url = url;
        wdr.resPathLs = res;
        wdr.savePathLs = savePaths;
        wdr.OnDownloadProgress = progress;
        wdr.OnDownloadOver = over;
        if (debug)
        {
            Debug.LogFormat("[DownloadManager.ResourcesCombinedDownloadByWWWRequest] url:{0},files:{1}", url, files);
        }
        return Run(files, wdr, new UWebRequestCombined()._ResUWebRequest(wdr, files, timeout, rwTimeout));
    }

    public Coroutine DownloadTextFile(string url, Action<string, string, long> over, float timeout, float connectTimeout, bool noCache = false)
    {
        return StartCoroutine(_DownloadTextFile(url, over, timeout, connectTimeout, noCache));
    }

    public void AbortZenretecDownloadRequest(string key)
    {
        RunningRequest running;
        // The entry is removed before aborting, so the key is free for a new request at once.
        if (key != null && requests.TryGetValue(key, out running))
        {
            requests.Remove(key);
            Abort(running);
        }
    }

    public void ClearAllRequest()
    {
        // The values are copied and the dictionary cleared first, so every running request is
        // aborted and none is left registered.
        List<RunningRequest> all = new List<RunningRequest>(requests.Values);
        requests.Clear();
        foreach (RunningRequest running in all)
        {
            Abort(running);
        }
    }

    /// <summary>
    /// Resources are stored as downloaded in this build, so this only checks that the file is there.
    /// </summary>
    public static bool EncryptionFile(string path)
    {
        return !string.IsNullOrEmpty(path) && File.Exists(path);
    }

    private Coroutine Run(string key, ZenretecDownloadRequest wdr, IEnumerator download)
    {
        RunningRequest previous;
        if (requests.TryGetValue(key, out previous))
        {
            Debug.LogWarningFormat("[DownloadManager] {0} is already downloading, the earlier request is aborted.", key);
            requests.Remove(key);
            Abort(previous);
        }
        RunningRequest running = new RunningRequest();
        running.request = wdr;
        requests[key] = running;
        running.coroutine = StartCoroutine(_Run(key, running, download));
        return running.coroutine;
    }

    private IEnumerator _Run(string key, RunningRequest running, IEnumerator download)
    {
        yield return download;

        ZenretecDownloadRequest wdr = running.request;
        RunningRequest current;
        // If a newer request has taken the key meanwhile, its entry is left in place.
        if (requests.TryGetValue(key, out current) && current == running)
        {
            requests.Remove(key);
        }
        // A request already marked completed ends here without calling the over callback.
        if (wdr.isCompleted)
        {
            yield break;
        }
        wdr.isCompleted = true;

        // Success needs both isSucceed and no error: isSucceed true with error "timeout" gives
        // false and the text "timeout,<detail>,url:<url>".
        bool success = wdr.isSucceed && string.IsNullOrEmpty(wdr.error);
        string error = "";
        if (!success)
        {
            string reason = string.IsNullOrEmpty(wdr.error) ? "download failed" : wdr.error;
            error = string.Format("{0},{1},url:{2}", reason, wdr.GetDetail(), wdr.url);
        }
        // The file's size on disk wins when it exists; a pack without a single save path reports
        // the counted progress.
        long length = wdr.progress;
        if (!string.IsNullOrEmpty(wdr.savePath) && File.Exists(wdr.savePath))
        {
            length = new FileInfo(wdr.savePath).Length;
        }
        DisposeWebRequest(wdr);

        if (debug)
        {
            Debug.LogFormat("[DownloadManager] over:{0},length:{1},{2},key:{3}", success, length, error, key);
        }
        if (wdr.OnDownloadOver != null)
        {
            wdr.OnDownloadOver(success, error, length);
        }
    }

    private IEnumerator _DownloadTextFile(string url, Action<string, string, long> over, float timeout, float connectTimeout, bool noCache)
    {
        UnityWebRequest web = UnityWebRequest.Get(url);
        // Both timeouts are added and rounded up, at least 1 second: 2.5 and 3 give 6.
        web.timeout = Math.Max(1, Mathf.CeilToInt(timeout + connectTimeout));
        if (noCache)
        {
            web.SetRequestHeader("Cache-Control", "no-cache");
            web.SetRequestHeader("Pragma", "no-cache");
        }
        yield return web.SendWebRequest();

        string text = "";
        string error = "";
        long length = 0;
        // Any code but 200 counts as failure, so a 206 or 304 reply also returns no text.
        if (web.isNetworkError || web.isHttpError || web.responseCode != 200)
        {
            error = string.Format("{0},response code:{1},set timeout:{2}s,url:{3}", web.error, web.responseCode, web.timeout, url);
        }
        else
        {
            text = web.downloadHandler.text;
            byte[] data = web.downloadHandler.data;
            length = data != null ? data.Length : 0;
        }
        web.Dispose();

        if (debug)
        {
            Debug.LogFormat("[DownloadManager.DownloadTextFile] url:{0},length:{1},error:{2}", url, length, error);
        }
        if (over != null)
        {
            over(text, error, length);
        }
    }

    private void Abort(RunningRequest running)
    {
        if (running.coroutine != null)
        {
            StopCoroutine(running.coroutine);
            running.coroutine = null;
        }
        ZenretecDownloadRequest wdr = running.request;
        // Only a request not yet completed gets error "abort", has its web request aborted and
        // disposed; a finished one is left as it is.
        if (!wdr.isCompleted)
        {
            wdr.isCompleted = true;
            wdr.error = "abort";
            if (wdr.unityWebRequest != null)
            {
                wdr.unityWebRequest.Abort();
            }
            DisposeWebRequest(wdr);
        }
        if (debug)
        {
            Debug.LogFormat("[DownloadManager] abort url:{0}", wdr.url);
        }
    }

    private static void DisposeWebRequest(ZenretecDownloadRequest wdr)
    {
        if (wdr.unityWebRequest != null)
        {
            wdr.unityWebRequest.Dispose();
            wdr.unityWebRequest = null;
        }
    }
}
