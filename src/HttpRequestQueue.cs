/*
 * Throttles HTTP requests per PhpQueue: Join merges callers by json text into pending requests,
 * ExecuteQueue hands pending requests to a callback in FIFO order until the in-flight limit is
 * reached, and Complete frees a slot and records the key as finished. The in-flight count is
 * shared between these methods, so each dispatched request needs a matching Complete call or
 * dispatching stops at the limit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class HttpRequestQueue
{
    PhpQueue queue;
    int anyTimeLimit = 6;
    int requestingCount = 0;
    [SerializeField]
    List<UserHttpRequest> willRequestls = new List<UserHttpRequest>();
    [SerializeField]
    List<string> requestingls = new List<string>();
    [SerializeField]
    List<string> requestedls = new List<string>();

    public HttpRequestQueue( PhpQueue queue)
    {
        // Chat allows six requests in flight at once; every other queue sends one at a time.
        if (queue == PhpQueue.Chat) { anyTimeLimit = 6; }
        else { anyTimeLimit = 1; }
        this.queue = queue;
    }


    /// <summary>
    /// Executes the queue.
    /// </summary>
    public void ExecuteQueue(Action<UserHttpRequest, bool, PhpQueue> callback)
    {
        if (callback != null && willRequestls.Count > 0)
        {
            // Complete decrements without checking, so extra or unknown completions can push the
            // count negative; this clamps it back to zero.
            if (requestingCount < 0)
            {
                requestingCount = 0;
            }

            // With a limit of 6 and 2 in flight, at most 4 pending requests are sent in this call.
            while (requestingCount < anyTimeLimit)
            {
                if (willRequestls.Count > 0)
                {

                    callback(willRequestls[0], true, queue);

                    requestingls.Add(willRequestls[0].json);

                    willRequestls.RemoveAt(0);
            requestingCount += 1;
        }
    else
    {
        break;
    }
    }
    }
    }

    /// <summary>
    /// Complete the specified key.
    /// </summary>
    /// <param name="key">Key.</param>
    public void Complete( string key)
    {
        requestingCount  -= 1;
    // Removing first keeps each key in the finished list at most once, moved to its end.
    if (requestedls.Contains(key))
    {
        requestedls.Remove(key);
    }
requestedls.Add(key);
if (requestingls.Contains(key))
{
    requestingls.Remove(key);
}
    }

/// <summary>
/// Join the specified json and _DownloadSuccessful.
/// </summary>
/// <param name="json">Json.</param>
/// <param name="_DownloadSuccessful">_ download successful.</param>
public bool Join(string json, PhpManager.DownloadSuccessful _DownloadSuccessful)
{
    int index = 0;
    // Only pending requests are searched, so a json already in flight gets a new pending entry.
    if (Find(out index, json ))
    {
        willRequestls[index]._DownloadSuccessful += _DownloadSuccessful;
    }
    else
    {
        UserHttpRequest newRequest = new UserHttpRequest();
        newRequest.json = json;
        newRequest._DownloadSuccessful += _DownloadSuccessful;
        willRequestls.Add(newRequest);

    }
    return false;
}


/// <summary>
/// Find the specified index and key.
/// </summary>
/// <param name="index">Index.</param>
/// <param name="key">Key.</param>
bool Find(out int index, string key)
{
    index = 0;
    for (int i = 0; i < willRequestls.Count; i++)
    {
        if (willRequestls[i].json == key)
        {
            index = i;
            return true;
        }
    }
    return false;
}





~HttpRequestQueue()
{
    if (requestedls != null)
    {
        requestedls.Clear();
    }
    if (requestingls != null)
    {
        requestingls.Clear();
    }
    if (willRequestls != null)
    {
        willRequestls.Clear();
    }

}
}
