/*
 * Coroutine bodies that perform HTTP downloads for a ZenretecDownloadRequest with UnityWebRequest.
 * UWebRequest.DownloadFile fetches one URL, optionally with a Range header and a custom handler,
 * and writes the file itself when no handler is used. UWebRequestCombined posts a file list,
 * receives a path to a packed response, downloads it and splits it into the files listed in
 * wdr.savePathLs. Each download loop polls its request every frame while wdr.CheckSpeed allows.
 * Retries yield a fresh call of the same method.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class UWebRequest
{

	/// <summary>
	/// Runs as a coroutine, so results reach the caller only through wdr fields such as isSucceed,
	/// progress and error.
	/// </summary>
	public IEnumerator DownloadFile(ZenretecDownloadRequest wdr, bool useBreakPoint = false, int count = 0)
	{
		yield return null;
        // Called on every attempt, including retries, before a new request is built.
        wdr.RestRecord();
        yield return null;
        UnityWebRequest web = UnityWebRequest.Get(wdr.url);
        wdr.unityWebRequest = web;

        /**
		 * 断点下载
		 */
        if (useBreakPoint)
        {
			web.downloadHandler = new DownloadHandlerCustom(wdr);
			web.chunkedTransfer = true;
			web.disposeDownloadHandlerOnDispose = true;
			// Resumes from wdr.progress, and the custom handler receives wdr. A first attempt with
			// progress 0 asks for bytes=0-.
			web.SetRequestHeader("Range", "bytes=" + wdr.progress + "-");
		}

        /**
		 * 请求超时判定时间
		 */
        web.timeout = 240;

        // Not awaited. The loop below polls isDone so it can stop early when wdr.CheckSpeed
        // returns false.
        web.SendWebRequest();
		yield return null;
		while (!web.isDone && wdr.CheckSpeed())
		{
			if (wdr.OnDownloadProgress != null && wdr.OnDownloadProgress.Target.ToString() != "null")
				wdr.OnDownloadProgress((long)web.downloadedBytes, 0, "");

            // Without the custom handler, speed and progress come from downloadedBytes deltas
            // here.
            if (useBreakPoint == false)
            {
				wdr.AddSpeed((long)web.downloadedBytes - wdr.progress);
				wdr.progress = (long)web.downloadedBytes;
			}

            yield return null;
		}
		yield return null;

		var code = web.responseCode;
		// A 206 partial reply counts as success only when wdr.isSucceed is already set. It then
		// passes the same checks as a 200.
		if (useBreakPoint && code == 206 && wdr.isSucceed)
        {
			code = 200;
		}

		yield return null;
		// Once wdr.isCompleted is set, no error handling or file writing happens here.
		if (!wdr.isCompleted)
        {
			if ((web.isNetworkError || web.isHttpError || code != 200 || !string.IsNullOrEmpty(wdr.error)))
            {
				string ret;
                ret = string.Format("Error: count:[{0}],error:{1},response code:{2},set timeout:{3}s,{4},url:{5}", 
					count, 
					wdr.error + web.error, 
					web.responseCode, 
					web.timeout, 
					wdr.GetDetail(), 
					wdr.url
					);
                web.Dispose();
                // count starts at 0 and rises with each retry, so up to three retries follow the
                // first attempt before the method stops with a log.
                if (count >= 3)
                {
                    Debug.Log("After resend 2 times," + ret);
                }
                else
                {
                    Debug.LogWarningFormat("[DownloadManager.DownloadFile] {0}", ret);

                    // A failed 206 reply retries without raising count and resumes from the
                    // current progress.
                    if (code == 206)
                    {
                        // Yielding the nested enumerator runs the retry to its end before this
                        // call finishes.
                        yield return DownloadFile(wdr, useBreakPoint, count);
                    }
                    else
                    {
                        yield return DownloadFile(wdr, useBreakPoint, ++count);
                    }
                    yield break;
				}
                
			}
            else
            {
				wdr.isSucceed = true;
                // With the custom handler, the data was already handed to it, so only the plain
                // path saves here, replacing any existing file and creating the folder.
                if (!useBreakPoint)
                {
					bool isExists;
                    if (File.Exists(wdr.savePath))
                    {
                        File.Delete(wdr.savePath);
                    }
                    string dirPath = Path.GetDirectoryName(wdr.savePath);
                    isExists = Directory.Exists(dirPath);
                    if (!isExists)
                    {
                        Directory.CreateDirectory(dirPath);
                    }
                    
                    yield return 0; // 只是把前面累积的时间清掉

                    // progress becomes the full byte length of the response body.
                    wdr.progress = web.downloadHandler.data.Length;
					File.WriteAllBytes(wdr.savePath, web.downloadHandler.data);
                }
            }
        }
    }
}

/// <summary>
/// Two-step combined download: a POST that names the files, then a GET of the packed result, which
/// is cut into separate files.
/// </summary>
public class UWebRequestCombined
{
	/// <summary>
	/// 请求组合资源
	/// </summary>
	/// <param name="wdr"></param>
	/// <param name="files"></param>
	/// <param name="Timeout"></param>
	/// <param name="ReadWriteTimeout"></param>
	/// <param name="count"></param>
	/// <returns></returns>
	public IEnumerator _ResUWebRequest(ZenretecDownloadRequest wdr, string files, int Timeout, int ReadWriteTimeout, int count = 0)
	{
		WWWForm postData = new WWWForm();
		postData.AddField("app", SingletonBehaviour<VersionManager>.Instance.productName);
		postData.AddField("files", files);
		postData.AddField("path", "1");
		// progress restarts at 0 on each attempt.
		wdr.progress = 0;

		var www = UnityWebRequest.Post(wdr.url, postData);
		wdr.unityWebRequest = www;
		www.timeout = Timeout;
		// Waits for the POST to finish before the response is read.
		yield return www.SendWebRequest();

		string error = "";
		if (www.isNetworkError || www.responseCode != 200)
		{
			error = string.Format("{0},response code:{1},Set timeout:{2}s", www.error, www.responseCode, www.timeout);
		}
		else
		{
			if (!string.IsNullOrEmpty(www.downloadHandler.text))
			{
				// The response body is a path appended to HttpDownloadMulResPhyAddress. wdr.url is
				// replaced so that later logs and aborts use it.
				string url = SingletonBehaviour<ServerManager>.Instance.HttpDownloadMulResPhyAddress + www.downloadHandler.text;
				if (SingletonBehaviour<DownloadManager>.Instance.debug)
				{
					Debug.Log(count + ":[DownloadManager._ResUWebRequest] url:" + url);
				}
				wdr.url = url;
				www.Dispose();
				// The nested download retries itself, and error stays empty on this branch, so its
				// failures are not retried by this method.
				yield return _ResourcesCombinedDownloadByWWWRequest(wdr, url, ReadWriteTimeout);
			}
			else
			{
				error = "server data is empty or null.";
			}
		}

		
		yield return null;
		// Only POST errors reach the retry. Up to three retries follow with a raised count, and
		// after the fourth failure the method just returns.
		if (!wdr.isCompleted)
		{
			if (!string.IsNullOrEmpty(error))
			{
				Debug.LogWarning(string.Format("(0) [DownloadManager._ResUWebRequest] count: [{0}],{1},files:{2}", count, error, files));
				if (count < 3)
				{
					www.Dispose();
					yield return _ResUWebRequest(wdr, files, Timeout, ReadWriteTimeout, ++count);
				}
				
			}
		}
	}

	/// <summary>
	/// 资源组合下载 -- from WWW
	/// </summary>
	/// <param name="wdr"></param>
	/// <param name="url"></param>
	/// <param name="ReadWriteTimeout"></param>
	/// <param name="count"></param>
	/// <returns></returns>
	private IEnumerator _ResourcesCombinedDownloadByWWWRequest(ZenretecDownloadRequest wdr, string url, int ReadWriteTimeout, int count = 0)
	{
		yield return null;
		wdr.RestRecord();
        yield return null;

        UnityWebRequest www = UnityWebRequest.Get(url);
        wdr.unityWebRequest = www;
        /**
    * 请求超时判定时间
    */
        www.timeout = ReadWriteTimeout;


        www.SendWebRequest();
		yield return null;
		// Progress reports the raw downloadedBytes, while speed gets the delta since the last
		// frame.
		while (!www.isDone && wdr.CheckSpeed())
		{
			wdr.AddSpeed((long)www.downloadedBytes - wdr.progress);
			wdr.progress = (long)www.downloadedBytes;
			if (wdr.OnDownloadProgress != null && wdr.OnDownloadProgress.Target.ToString() != "null")
				wdr.OnDownloadProgress((long)www.downloadedBytes, 0, "");
			yield return null;
		}

		yield return null;

		string error = "";
		// A non-empty wdr.error counts as a failure, just like a network or HTTP error.
		if (www.isNetworkError || www.responseCode != 200 || www.isHttpError || !string.IsNullOrEmpty(wdr.error))
		{
			error = string.Format("error:{0},response code:{1},Set timeout:{2}s,{3}", wdr.error + www.error, www.responseCode, www.timeout, wdr.GetDetail());
		}
		else
		{
			byte[] cacheBuffer = www.downloadHandler.data;
			if (cacheBuffer != null)
			{
				int readIndex = 0;
				int dataLength = 0;

				int saveIndex = 0;
				string saveDir = null;
				wdr.isSucceed = true;
				wdr.progress = 0; // 功能和上面一样，但是该参数可能提早滞空
				// The body is a run of records, each a 4-byte length read with BitConverter
				// followed by that many bytes, written in order to wdr.savePathLs. Example: 16
				// bytes holding length 3, three bytes, length 5 and five bytes fill two files and
				// leave readIndex at 16. Four or fewer trailing bytes are never read.
				while (cacheBuffer.Length > readIndex + 4)
				{
					yield return null;
					dataLength = BitConverter.ToInt32(cacheBuffer, readIndex);
					// A record that runs past the buffer, or a record beyond the number of save
					// paths, is a mismatch and ends parsing.
					if ((long)readIndex + 4 + dataLength <= cacheBuffer.Length && saveIndex < wdr.savePathLs.Count)
					{
						readIndex += 4;

						// A length of zero or less is treated as corrupt data.
						if (dataLength > 0)
						{
							saveDir = Path.GetDirectoryName(wdr.savePathLs[saveIndex]);
							if (!Directory.Exists(saveDir))
							{
								Directory.CreateDirectory(saveDir);
								yield return null;
							}
							// FileMode.Create replaces any existing file at that path.
							Stream sw = File.Open(wdr.savePathLs[saveIndex], FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
							sw.Write(cacheBuffer, readIndex, dataLength); //将数据内容写入文件
							sw.Close();

							readIndex += dataLength;
							wdr.progress += dataLength;
						}
						else
						{
							error = string.Format("Data error,readIndex:{0},dataSize:{1},totalLength:{2}", readIndex, dataLength, cacheBuffer.Length);
							wdr.isSucceed = false;
							break;
						}

						saveIndex++;
					}
					else
					{
						if (wdr.resPathLs != null && wdr.resPathLs.Count > saveIndex && wdr.savePathLs.Count > saveIndex)
							error = string.Format(
								"Data mismatch,readIndex:{0},dataSize:{1},totalLength:{2},file:{3},local:{4}",
								readIndex, dataLength, cacheBuffer.Length,
								wdr.resPathLs[saveIndex],
								wdr.savePathLs[saveIndex]);
						else
							error = string.Format("Data mismatch,readIndex:{0},dataSize:{1},totalLength:{2}",
								readIndex, dataLength, cacheBuffer.Length);
						wdr.isSucceed = false;
						break;
					}
				}
				// Fewer records than save paths counts as a failure even when every record that
				// was read was valid.
				if (string.IsNullOrEmpty(error) && saveIndex < wdr.savePathLs.Count)
				{
					error = string.Format("Data incomplete,saved:{0},expected:{1},totalLength:{2}", saveIndex, wdr.savePathLs.Count, cacheBuffer.Length);
					wdr.isSucceed = false;
				}
			}
		}

		yield return null;
		// Parse and download errors retry the GET up to three times, unless wdr is already
		// completed.
		if (!string.IsNullOrEmpty(error) && !wdr.isCompleted)
		{
			Debug.LogWarning(string.Format("(1) [DownloadManager._ResUWebRequest] count: [{0}],{1},url:{2}", count, error, url));
			if (count < 3)
			{
				www.Dispose();
				yield return _ResourcesCombinedDownloadByWWWRequest(wdr, url, ReadWriteTimeout, ++count);
			}
		}
	}
}
