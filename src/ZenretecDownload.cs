/*
 * Downloads files one at a time over BestHTTP. Download queues a task, and each frame Update takes
 * the head of the queue while no download is running. ToExecuteTask and GetServerListOver launch a
 * GET request. On success, App tasks have their bytes written to the local resource path before
 * the task's complete callback runs. The callback then clears the downloading flag, so the next
 * task starts on a later frame. DownloadTask.Start reaches the queue through the static main set
 * in Awake.
 */
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using TinyJSON;
using System.IO;
using System;

public class ZenretecDownload : MonoBehaviour
{
    [System.Serializable]
    public class MultitaskingLimit
    {
        public int threads = 10;              //线程
        public int concurrency = 20;          //并发
        public int per_size = 125000;         //每个文件默认大小 125K   
        public int timeount = 240;            //超时时间，默认4分钟
        public List<int[]> speed;
    }

    private List<DownloadTask> downloadList;
    public static ZenretecDownload main;
    /// <summary>
    /// True from launch until the request callback or an early exit clears it; this keeps downloads
    /// strictly one at a time.
    /// </summary>
    private bool downloading;
    
    private void Awake()
    {
        main = this;

        downloadList = new List<DownloadTask>();
    }
    void OnDestroy()
    {
        main = null;

        if (downloadList != null)
        {
            downloadList.Clear();
        }
    }
    void Update()
    {
        if (!downloading && downloadList != null)
        {
            if (downloadList.Count > 0)
            {
                // At most one task leaves the queue per frame.
                ToExecuteTask(downloadList[0]);
                downloadList.RemoveAt(0);
            }
        }
    }

    public void Download(DownloadTask task)
    {
        task.UpdateProgress(TaskState.Queue);
        downloadList.Add(task);
    }
    void ToExecuteTask(DownloadTask task)
    {
        // An aborted task is dropped without setting the flag, so the next queued task starts on
        // the following frame.
        if (task != null && task.state == TaskState.Abort) return;

        downloading = true;
        GetServerListOver(true, task);
    }

    void GetServerListOver(bool isSuccessful, DownloadTask task)
    {
        if (task == null)
        {
            downloading = false;
            return;
        }

        if (isSuccessful)
        {
            if (task.state == TaskState.Abort)
            {
                downloading = false;
                return;
            }
            task.request = Launch(task.Url, task.progress, (request, response) =>
            {
                // Only a finished, successful App download with data is saved. The file at the
                // mapped local path is deleted first, then rewritten with the response bytes.
                if(response != null && request.State == HTTPRequestStates.Finished && response.IsSuccess && response.Data != null && task.resState == TaskResState.App)
                {
                    var temp = Path.Combine(ResourceManager.GetResourceWritePath(), VersionTool.GetLocaResourcePath(task.path));
                    ResourceManager.DeleteFile(temp);
                    ResourceManager.WriteFile(temp, response.Data);
                }

                if (task != null && task.complete != null)
                {
                    task.complete(request, response);
                }
                // Cleared after the task's callback whatever the outcome, so a failed request does
                // not hold up the queue.
                downloading = false;
            });
            // StartDown is stored only after Send has been called.
            task.UpdateProgress(TaskState.StartDown);
        }
        else
        {
            task.complete(null, null);
            downloading = false;
        }
    }

    void GetServerUpdate(string per, string info)
    {
        Debug.Log("GetServerUpdate:"+ per + " , "+ info);
    }

    public HTTPRequest Launch(string url, OnDownloadProgressDelegate onProgress, OnRequestFinishedDelegate onComplete)
    {
        Debug.Log("ZenretecDownload app url:" + url);
        HTTPRequest request = new HTTPRequest(new System.Uri(url), HTTPMethods.Get);
        request.OnProgress = onProgress;
        request.Callback = onComplete;
        request.Send();

        return request;
    }

    public class DownloadTask
    {
        /// <summary>
        /// Drops references to the request and callbacks when the task is collected.
        /// </summary>
        ~DownloadTask()
        {
            request = null;
            complete = null;
            progress = null;
            taskProgress = null;
        }
        /// <summary>
        /// Sets appName and lang, which Url needs for App tasks.
        /// </summary>
        public DownloadTask(string _appName, FenreLin.AppLanguage _lang, string _path, OnDownloadProgressDelegate progress, OnRequestFinishedDelegate complete, TaskResState resState = TaskResState.App)
            : this(_path, progress, complete, resState)
        {
            appName = _appName;
            lang = _lang;
        }
        public DownloadTask(string _path, OnDownloadProgressDelegate progress, OnRequestFinishedDelegate complete, TaskResState resState = TaskResState.App)
        {
            path = _path;
            this.progress = progress;
            this.complete = complete;
            this.resState = resState;
        }

        public HTTPRequest request;

        public string appName;

        public string path;

        public FenreLin.AppLanguage lang;

        /// <summary>
        /// For App tasks the server's resource URL for appName and lang is prefixed, e.g.
        /// GetResUrl(...) + "a/b.png". For Normal tasks, path is already the full URL.
        /// </summary>
        public string Url
        {
            get
            {
                if(resState == TaskResState.App)
                {
                    return SingletonBehaviour<ServerManager>.Instance.GetResUrl(appName, lang.ToString()) + path;

                }else
                {
                    return path;
                }
            }
        }

        #region 回调

        public OnDownloadProgressDelegate progress;

        public OnRequestFinishedDelegate complete;

        /// <summary>
        /// Called with the new state and the task each time UpdateProgress stores a state.
        /// </summary>
        public Action<TaskState, DownloadTask> taskProgress;

        #endregion

        public TaskState state;
        public TaskResState resState;
        public void Start()
        {
            // Requires a live ZenretecDownload, since main is null before Awake and after
            // OnDestroy.
            ZenretecDownload.main.Download(this);
        }

        public void UpdateProgress(TaskState state)
        {
            // Abort is never stored here; Abort and Dispose set state to Abort directly, which
            // makes a still-queued task be skipped.
            if (state == TaskState.Abort) return;

            this.state = state;
            if (taskProgress != null)
            {
                taskProgress(state, this);
            }
        }
        /// <summary>
        /// UpdateProgress ignores Abort, so listeners are not told. A queued task is skipped by
        /// ToExecuteTask, and a running request is aborted.
        /// </summary>
        public void Abort()
        {     
            UpdateProgress(TaskState.Abort);
            state = TaskState.Abort;
            if(request != null)
            request.Abort();
        }

        public void ReStart()
        {
            // Resets to Create and queues again, where Download sets Queue.
            state = TaskState.Create;
            Start();
        }

        /// <summary>
        /// Unlike Abort, this also drops every callback, so complete and progress will not fire
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            if (request != null)
            {
                request.Abort();
                request.Dispose();
                request = null;
            }
            progress = null;
            complete = null;
            taskProgress = null;
            state = TaskState.Abort;
        }
    }

    public enum TaskState
    {
        Create = 0,
        Queue = 1,
        CheckServer = 2,
        StartDown = 3,
        Abort = 4
    }
    /// <summary>
    /// Normal tasks treat path as a full URL and are not written to the resource folder.
    /// </summary>
    public enum TaskResState
    {
        Normal = 0,
        App = 1
    }
}
