/*
 * Runs one TaskRuning batch through DownloadManager coroutines and reports the result to its
 * owner. StartWithResCombine uses a single-file request for a batch of one resource and a combined
 * request for several. Both paths end in OnDownloadCallback, which encrypts the saved files,
 * records them with VersionManager when it exists and forwards the result through OnDownLoadOver.
 * OnDownloadProgress turns cumulative byte counts into deltas for OnDownLoadProgess. close stops
 * an unfinished coroutine and aborts the request by its url.
 */
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System;

/// <summary>
/// 资源下载的线程
/// 因为unity的限制，对UI和很多方法的调用都只能放在主线程中，所以采用yield来模拟多线程的逻辑
/// </summary>
public class DownloadItemTask
{
    /// <summary>
    /// 文件路径
    /// </summary>
    public string relativePath;
    /// <summary>
    /// 下载的目标文件
    /// </summary>
    public string url;
    /// <summary>
    /// 下载后的保存路径
    /// </summary>
    public string savePath;
    /// <summary>
    /// 对应的任务
    /// </summary>
    public TaskRuning task;
    /// <summary>
    /// 下载结束回调
    /// </summary>
    /// <returns>路径，是否成功，出错信息，下载文件大小</returns>
    public Action<TaskRuning, bool, string, long> OnDownLoadOver;
    /// <summary>
    /// 进度
    /// </summary>
    public Action<TaskRuning, long> OnDownLoadProgess;
    /// <summary>
    /// 线程
    /// </summary>
    Thread mThread;
    /// <summary>
    /// 下载时继承自MonoBehaviour的对象
    /// </summary>
    UnityEngine.MonoBehaviour mCoroutineUser;
    /// <summary>
    /// 下载携程的引用
    /// </summary>
    UnityEngine.Coroutine mCoroutine;
	/// <summary>
	/// Set when the download callback arrives, so close leaves a finished coroutine alone.
	/// </summary>
	private bool isCompleted = false;

	/// <summary>
	/// Cumulative byte count from the previous progress call, reset to 0 before each start.
	/// </summary>
	private long lastTimeDownloadsize = 0;



    // 析构函数 释放资源
    ~DownloadItemTask()
    {
        mThread = null;
        OnDownLoadOver = null;
        mCoroutine = null;
        mCoroutineUser = null;
    }
    
    public void StartWithCoroutine()
    {
        // savePath is only set on this single-file path. OnDownloadCallback uses an empty savePath
        // to recognise the combined path.
        url = SingletonBehaviour<ServerManager>.Instance.GetResUrl() + relativePath;
        savePath = Path.Combine(ResourceManager.GetResourceWritePath(), VersionTool.GetLocaResourcePath(task.resinfoLs[0].path));
        mCoroutineUser = SingletonBehaviour<DownloadManager>.Instance;


        bool useBreakPoint = true;
        // Any existing file is deleted, so the request always writes to a fresh file.
        if (useBreakPoint && File.Exists(savePath))
        {
            File.Delete(savePath);
        }

		lastTimeDownloadsize = 0;
		mCoroutine = SingletonBehaviour<DownloadManager>.Instance.DownloadFileByUnityWebRequest(url, savePath, OnDownloadCallback, OnDownloadProgress, useBreakPoint);
    }

    public void StartWithResCombine(int timeout = 120)
    {
		// Timeouts under 120 are raised to 120; for example, 30 becomes 120 and 300 stays 300.
		timeout = timeout <= 120 ? 120 : timeout;
        // More than one entry in resLs uses the combined request. One entry uses
        // StartWithCoroutine with resinfoLs[0].
        if (task.resLs.Count > 1)
        {
			lastTimeDownloadsize = 0;
			url = SingletonBehaviour<ServerManager>.Instance.HttpDownloadMulResAddress + "cmd=AppDownload.assets";
			mCoroutineUser = SingletonBehaviour<DownloadManager>.Instance;
			mCoroutine = SingletonBehaviour<DownloadManager>.Instance.ResourcesCombinedDownloadByWWWRequest(url, task.resLs, task.savePathLs, OnDownloadCallback, OnDownloadProgress, timeout, timeout);
			// After the request starts, url is overwritten with the joined resource list, which
			// close later passes to AbortZenretecDownloadRequest.
			url = string.Join(";", task.resLs.ToArray());
        }
        else
        {
            StartWithCoroutine();
        }
    }

    /// <summary>
    /// 下载结束回调
    /// </summary>
    /// <param name="success"></param>
    /// <param name="error"></param>
    void OnDownloadCallback(bool success, string error, long fileLength)
    {
        // Set first so that a later close does not try to stop the finished coroutine.
        isCompleted = true;
        if (success)
        {
            if (string.IsNullOrEmpty(savePath))
            {
                if (task.savePathLs != null)
                {
                    for (var i = 0; i < task.savePathLs.Count; i++)
                    {
                        DownloadManager.EncryptionFile(task.savePathLs[i]);
                        if (SingletonBehaviour<VersionManager>.hasInstance)
                        {
                            SingletonBehaviour<VersionManager>.Instance.CacheDownloadFilesProgress(task.savePathLs[i]);
                        }
                    }
                }
            }
            else
            {
                // For a single file, a failed encryption turns the result into a failure, and a
                // message is appended to error.
                success = DownloadManager.EncryptionFile(savePath);
                if (success && SingletonBehaviour<VersionManager>.hasInstance)
                {
                    SingletonBehaviour<VersionManager>.Instance.CacheDownloadFilesProgress(savePath);
                }
            }

            if (!success)
            {
                error += "EncryptionFile fail!";
            }
        }

        if (OnDownLoadOver != null)
        {
            OnDownLoadOver(task,success, error, fileLength);
        }

    }

    /// <summary>
    /// 下载进度回调
    /// </summary>
    /// <param name="dowloadSize"></param>
    /// <param name="totalSize"></param>
    void OnDownloadProgress(long dowloadSize, long totalSize, string arg3)
    {
		if (OnDownLoadProgess != null && OnDownLoadProgess.Target.ToString() != "null")
		{
			// Sends only the bytes added since the last call. Reports of 300 and then 700 give
			// deltas of 300 and 400.
			OnDownLoadProgess(task,dowloadSize- lastTimeDownloadsize);

			lastTimeDownloadsize = dowloadSize;
		}
    }

    /// <summary>
    /// 停止线程
    /// </summary>
    public void close()
    {
        if (mThread != null)
        {
            if (mThread.IsAlive)
                mThread.Abort();
        }
        // Only an unfinished coroutine is stopped, while the abort call runs in every case.
        if (!isCompleted && mCoroutine != null && mCoroutineUser != null)
        {
            mCoroutineUser.StopCoroutine(mCoroutine);
            mCoroutine = null;
            mCoroutineUser = null;
        }
        SingletonBehaviour<DownloadManager>.Instance.AbortZenretecDownloadRequest(url);
    }
}
