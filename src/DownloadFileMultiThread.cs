/*
 * Downloads a list of resources in size-limited batches and adjusts how many batches may run at
 * once to the measured network speed. DownloadFileMultifile resets state, fills the waiting pool,
 * starts a repeating progress sampler and calls CheckTaskProgress. CheckTaskProgress groups
 * waiting items into TaskRuning batches and starts one DownloadItemTask per batch until the
 * running limit is reached. Each task's finish callback adds its length to downloadProgress, frees
 * its running slot and calls CheckTaskProgress again, so new batches start as others finish. A
 * failed batch or a lost network goes to CloseAll, which stops the sampler, closes every task,
 * clears the pools and calls the saved completion callback.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;

public class DownloadFileMultiThread : SingletonBehaviour<DownloadFileMultiThread> {
    /// <summary>
    /// 线程池最大大小
    /// </summary>
    public int maxTaskCount = 10;

    /// <summary>
    /// 批量中每次最大下载完整性
    /// </summary>
    public int maxResSize = 1000000;

    /// <summary>
    /// 线程池最大大小
    /// </summary>
    public int maxTaskCountVar = 2;

    /// <summary>
    /// 下载文件的url地址链表
    /// </summary>
    public List<ResourceInfo> urls = new List<ResourceInfo>();

    /// <summary>
    /// 等待任务队列
    /// </summary>
    public List<ResourceInfo> TaskWaitingPool = new List<ResourceInfo>();

    /// <summary>
    /// 正在跑的任务
    /// </summary>
    public List<TaskRuning> TaskRunningPool = new List<TaskRuning>();

    /// <summary>
    /// 线程池
    /// </summary>
    public Dictionary<TaskRuning, DownloadItemTask> ThreadPool = new Dictionary<TaskRuning, DownloadItemTask>();

    /// <summary>
    /// Clears the callbacks and pools without going through CloseAll, so running DownloadItemTask
    /// objects are not closed here and the completion callback is not invoked.
    /// </summary>
    protected override void OnDestroy() {
        OnMultifileProgress = null;
        OnMultifileDownLoadOver = null;
        if (urls != null) {
            urls.Clear();
        }
        if (ThreadPool != null) {
            ThreadPool.Clear();
        }
        if (TaskWaitingPool != null) {
            TaskWaitingPool.Clear();
        }
        if (TaskRunningPool != null) {
            TaskRunningPool.Clear();
        }
        base.OnDestroy();
    }

    /// <summary>
    /// 下载完成回调
    /// </summary>
    public Action<bool, string, long> OnMultifileDownLoadOver;

    /// <summary>
    /// 下载进度回调
    /// </summary>
    public Action<long, long, string> OnMultifileProgress;

    /// <summary>
    /// Sum of the fileLength values reported by successfully finished batches.
    /// DownloadFileMultifile resets it to 0, and only completed batches add to it.
    /// </summary>
    public long downloadProgress = 0;
    /// <summary>
    /// Interval for the InvokeRepeating of DownloadMultifileProgress, which is also passed to
    /// curSpeedDetail.Sampling. A value of 0 or less is replaced by 0.5 when a download starts.
    /// </summary>
    public float SamplingProgress = 0.5f;
    /// <summary>
    /// Set by a failed batch or a disconnect. CheckTaskProgress then stops scheduling and CloseAll
    /// reports failure.
    /// </summary>
    private bool isDownloadFail = false;
    float currentFps = 0.0f;

    /// <summary>
    /// 当前速度明细
    /// </summary>
    public NetWorkSpeedDetail curSpeedDetail;


    /// <summary>
    /// 下载多个文件,文件有json格式长度限制
    /// </summary>
    /// <param name="urls"></param>
    /// <param name="OnMultifileDownLoadOver">下载结束回调</param>
    /// <param name="OnMultifileProgress">下载进度回调</param>
    public void DownloadFileMultifile(List<ResourceInfo> urls, Action<bool, string, long> OnMultifileDownLoadOver, Action<long, long, string> OnMultifileProgress) {

        // A null or empty list finishes at once with success, message "NO DATA" and size 0, and
        // none of the state below is touched.
        if (urls == null || urls.Count == 0) {

            if (OnMultifileDownLoadOver != null) {
                OnMultifileDownLoadOver(true, "NO DATA", 0);
            }
            return;
        }

        //从服务器配置获取下载参数 ， 多任务
        if (ZenretecCreate.main.GetMultitaskLimit.concurrency > 0) {
            maxTaskCount = ZenretecCreate.main.GetMultitaskLimit.concurrency;
        }
        //如果服务器配置有配置则使用，没有则使用默认值
        if (ZenretecCreate.main.GetMultitaskLimit.per_size > 0) {
            maxResSize = ZenretecCreate.main.GetMultitaskLimit.per_size;
        }

        // Each download starts with a limit of 2 running batches. DownloadMultifileProgress
        // changes this limit once speed samples arrive.
        maxTaskCountVar = 2;

        SingletonBehaviour<DownloadManager>.Instance.ClearAllRequest();
        Debug.Log("DownloadFileMultifile: count=" + urls.Count + ",maxTaskCount:" + maxTaskCount + ",maxResSize:" + maxResSize);
        // 清空数据并初始化,只需注册一次
        curSpeedDetail = new NetWorkSpeedDetail();
        downloadProgress = 0;
        TaskWaitingPool.Clear();
        TaskRunningPool.Clear();
        isDownloadFail = false;
        // The caller's list is kept by reference and serves as the total in the progress message.
        // TaskWaitingPool gets the same items and is consumed as batches are extracted.
        this.urls = urls;
        TaskWaitingPool.AddRange(urls);
        this.OnMultifileDownLoadOver = OnMultifileDownLoadOver;
        this.OnMultifileProgress = OnMultifileProgress;
        currentFps = Fps.fps;
        // Unsubscribed again in CloseAll. While this subscription is active, a disconnect fails
        // the whole download.
        SingletonBehaviour<ServerManager>.Instance.OnNetworkChanged += OnNetworkChanged;

        if (SamplingProgress <= 0.0f) {
            SamplingProgress = 0.5f;
        }
        // The sampler keeps running until CloseAll cancels it by method name.
        InvokeRepeating("DownloadMultifileProgress", SamplingProgress, SamplingProgress);

        // Starts as many batches as maxTaskCountVar allows. Later batches start from the task
        // completion callbacks.
        CheckTaskProgress();

    }

    /// <summary>
    /// 检查任务池
    /// </summary>
    private void CheckTaskProgress() {

        // Checked before any scheduling, so a flagged failure or a lost network ends everything,
        // including batches that are still running.
        if (isDownloadFail || !SingletonBehaviour<ServerManager>.Instance.hasNetwork) {
            // 退出
            CloseAll();
            return;
        }

        if (TaskWaitingPool.Count > 0) {
            // Each recursive call starts one more batch, until the running count reaches
            // maxTaskCountVar or the waiting pool empties. Example with limit 2, maxResSize
            // 1000000 and five items of 600000: two batches of two items each start, and one item
            // keeps waiting.
            if (TaskRunningPool.Count < maxTaskCountVar) {
                TaskRuning taskRun = ExtractedRes();
                TaskRunningPool.Add(taskRun);
                StartDownladFlie(taskRun);
                CheckTaskProgress();
            }
        } else {//结束条件
            // Only reached with an empty waiting pool, so this fires once the last running batch
            // has finished, and CloseAll then reports success.
            if (TaskWaitingPool.Count == 0 && TaskRunningPool.Count == 0) {
                CloseAll();
            }
        }
    }


    /// <summary>
    /// 提取资源
    /// </summary>
    /// <returns></returns>
    private TaskRuning ExtractedRes() {
        // Takes items from the front of the waiting pool while the total is below maxResSize. The
        // item that crosses the limit is still included, so a batch can exceed it. Example with
        // maxResSize 1000000 and sizes 300000, 500000, 400000: all three are taken, for a total of
        // 1200000.
        long totalSize = 0;
        List<ResourceInfo> singleLs = new List<ResourceInfo>();
        while (totalSize < maxResSize) {
            if (TaskWaitingPool.Count > 0) {
                // An item larger than maxResSize goes alone into an empty batch. If the batch
                // already holds items, the large item stays at the front for the next call.
                if (TaskWaitingPool[0].size > maxResSize) {
                    //如果第一个资源大于设置值
                    if (singleLs.Count == 0) {
                        totalSize = TaskWaitingPool[0].size;
                        singleLs.Add(TaskWaitingPool[0]);
                        TaskWaitingPool.RemoveAt(0);
                    }
                    break;
                }

                totalSize += TaskWaitingPool[0].size;
                singleLs.Add(TaskWaitingPool[0]);
                TaskWaitingPool.RemoveAt(0);
            } else {
                break;
            }
        }

        // Only called while the pool has items, so the list always holds at least one entry, and
        // StartDownladFlie reads index 0.
        return new TaskRuning(singleLs, totalSize);
    }

    /// <summary>
    /// 中断下载
    /// </summary>
    public void CloseAll() {
        CancelInvoke("DownloadMultifileProgress");
        SingletonBehaviour<ServerManager>.Instance.OnNetworkChanged -= OnNetworkChanged;
        // Computed before the pools are cleared below. Success means both pools were empty and no
        // failure was flagged.
        bool isSuccess = TaskWaitingPool.Count == 0 && TaskRunningPool.Count == 0 && !isDownloadFail;
        // The callback and progress are saved and the fields are nulled before tasks are closed. A
        // CloseAll reached again while closing therefore finds no callback and does not report
        // twice.
        Action<bool, string, long> onOver = OnMultifileDownLoadOver;
        long progress = downloadProgress;
        OnMultifileDownLoadOver = null;
        OnMultifileProgress = null;
        // Iterating a copy of the keys keeps the loop valid even if closing a task leads back into
        // code that clears ThreadPool. Entries leave ThreadPool only through Clear.
        List<TaskRuning> keys = new List<TaskRuning>(ThreadPool.Keys);
        for (int i = 0; i < keys.Count; i++) {
            CloseThreadByPath(keys[i]);
        }
        curSpeedDetail.Clear();
        ThreadPool.Clear();
        TaskRunningPool.Clear();
        TaskWaitingPool.Clear();
        if (onOver != null) {
            // Reports "OK" or "Error" together with the bytes counted from finished batches.
            onOver(isSuccess, isSuccess ? "OK" : "Error", progress);
        }
    }

    /// <summary>
    /// 关闭线程
    /// </summary>
    /// <param name="path"></param>
    public void CloseThreadByPath(TaskRuning path) {
        // A key with no task is ignored, and its entry stays in ThreadPool.
        DownloadItemTask DownloadItemTask = null;
        ThreadPool.TryGetValue(path, out DownloadItemTask);
        if (DownloadItemTask != null) {
            DownloadItemTask.close();
        }
    }

    /// <summary>
    /// 开始下载文件
    /// </summary>
    /// <param name="taskRuning"></param>
    private void StartDownladFlie(TaskRuning taskRuning) {
        DownloadItemTask DownloadItemTask = new DownloadItemTask();
        // The first item's alias becomes the relative URL path, which is used when the batch holds
        // a single resource.
        DownloadItemTask.relativePath = taskRuning.resinfoLs[0].GetAlias();
        DownloadItemTask.task = taskRuning;
        DownloadItemTask.OnDownLoadOver += OnDownloadFileMultifileEachOver;
        DownloadItemTask.OnDownLoadProgess += OnDownloadFileMultifileEachProgress;
        // Registered before the start call so that CloseAll can reach the task while it runs.
        ThreadPool.Add(taskRuning, DownloadItemTask);
        // The server value timeount is passed unchanged, and StartWithResCombine raises anything
        // below 120 to 120.
        DownloadItemTask.StartWithResCombine(ZenretecCreate.main.GetMultitaskLimit.timeount);
    }


    /// <summary>
    /// 任务池进度
    /// </summary>
    /// <param name="path"></param>
    /// <param name="changeSize"></param>
    private void OnDownloadFileMultifileEachProgress(TaskRuning path, long changeSize) {
        // Byte deltas from every task accumulate here, and DownloadMultifileProgress samples them
        // into the average speed.
        curSpeedDetail.Add(changeSize);
    }

    /// <summary>
    /// 任务池每个下载结束回调
    /// </summary>
    /// <param name="path"></param>
    /// <param name="success"></param>
    /// <param name="error"></param>
    private void OnDownloadFileMultifileEachOver(TaskRuning path, bool success, string error, long fileLength) {
        // A finished batch adds its length, frees its running slot and lets CheckTaskProgress
        // start the next batch or finish the download.
        if (success) {
            downloadProgress += fileLength;
            if (TaskRunningPool.Count > 0) {
                TaskRunningPool.Remove(path);
            }
            CheckTaskProgress();
        } else {
            // One failed batch fails the whole download and closes all the other tasks.
            isDownloadFail = true;
            CloseAll();
        }
    }

    /// <summary>
    /// 批量下载进度
    /// </summary>
    private void DownloadMultifileProgress() {
        // Counts the items already pulled from the waiting pool, so running batches count as done.
        // With 10 urls and 4 still waiting, the message reads "6/10".
        string msg = (urls.Count - TaskWaitingPool.Count) + "/" + urls.Count;
        if (OnMultifileProgress != null) {
            OnMultifileProgress(downloadProgress, downloadProgress, msg);
        }
        curSpeedDetail.Sampling(SamplingProgress);
        // The sampled average speed resets the concurrency limit for batches started after this
        // point.
        CheckMaxTaskVar(curSpeedDetail.avgSpeed);
    }

    /// <param name="networkSpeed">S/MS</param>
    private void CheckMaxTaskVar(float networkSpeed) {

        // Only adjusts the limit while a download is active, since CloseAll nulls this callback.
        if (OnMultifileDownLoadOver != null) {
            bool cfg = false;
            var multitaskCfg = ZenretecCreate.main.GetMultitaskLimit;

            //进行服务器配置下载并发
            if (multitaskCfg.speed != null && multitaskCfg.speed.Count > 0) {
                //转化为1024 k为单位
                float curVar = networkSpeed * 1024;

                // Speed entries are pairs of task count and threshold, and the first threshold
                // above the scaled speed picks the count. Example with entries [1,200] and [3,800]
                // and networkSpeed 0.5: curVar is 512, so the limit becomes 3.
                for (int i = 0; i < multitaskCfg.speed.Count; i++) {
                    if (curVar < multitaskCfg.speed[i][1]) {
                        maxTaskCountVar = multitaskCfg.speed[i][0];
                        cfg = true;
                        break;
                    }
                }

                // Above the last threshold, the server concurrency is used. A speed exactly equal
                // to the last threshold, with no earlier match, falls through to the built-in
                // ladder.
                if (curVar > multitaskCfg.speed[multitaskCfg.speed.Count - 1][1]) {
                    maxTaskCountVar = multitaskCfg.concurrency;
                    cfg = true;
                }
            }


            // Built-in ladder used when the server table is absent or did not match. For example,
            // networkSpeed 1.5 gives 5 tasks.
            if (!cfg) {
                if (networkSpeed < 400.0f / 1000.0f) {
                    maxTaskCountVar = 1;
                } else if (networkSpeed < 700.0f / 1000.0f) {
                    maxTaskCountVar = 2;
                } else if (networkSpeed < 2.0f) {
                    maxTaskCountVar = 5;
                } else if (networkSpeed < 3.0f) {
                    maxTaskCountVar = 8;
                } else if (networkSpeed < 5.0f) {
                    maxTaskCountVar = 10;
                } else {
                    maxTaskCountVar = maxTaskCount;
                }
            }

            // Whatever the table or ladder produced, the limit is kept between 1 and maxTaskCount.
            if (maxTaskCountVar <= 0) {
                maxTaskCountVar = 1;
            }

            if (maxTaskCountVar > maxTaskCount) {
                maxTaskCountVar = maxTaskCount;
            }
        }
    }

    /// <summary>
    /// Only a disconnect acts here; reconnect events are ignored.
    /// </summary>
    private void OnNetworkChanged(bool isConneted) {
        if (!isConneted) {
            Debug.Log("CheckTaskProgress :NO Network.");
            isDownloadFail = true;
            CloseAll();
        }
    }
}
