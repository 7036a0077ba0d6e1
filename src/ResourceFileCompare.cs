/*
 * Works out which resource files must be downloaded by comparing the md5 of each entry in a remote
 * ResourceConfig with the local one, keyed by path. CheckFiles first returns early when the md5 of
 * the whole saved local config file already equals the server's res_md5. Otherwise it loads the
 * local config and starts CompareFile as a coroutine on the VersionManager instance. CompareFile
 * fills taskList, GetDownloadFilesTotalSize copies it into ResWebUrls and sums the sizes, and
 * checkOver reports the total. As files finish downloading, OnDownloadOneFileOver appends their
 * remote entries to localConfig, and SaveProgress writes that config back to the local path.
 */
#pragma warning disable 168 // 声明了变量，但从不使用
#pragma warning disable 219 // 已对变量赋值，但从不使用其值
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ResourceFileCompare
{
    public ResourceConfig localConfig;
    public ResourceConfig remoteConfig;
    public System.Action<bool, long> checkOver;
    public System.Action<int, int, string> OnProgress;
    /// <summary>
    /// Path-keyed lookups built from the two configs in CompareFile; remoteConfigDic stays set
    /// afterwards so OnDownloadOneFileOver can map a finished file back to its remote entry.
    /// </summary>
    Dictionary<string, ResourceInfo> localConfigDic;
    Dictionary<string, ResourceInfo> remoteConfigDic;
    public long TotalSize;
    /// <summary>
    /// Remote entries whose path is missing locally or whose md5 differs; cleared at the start of
    /// each CheckFiles call.
    /// </summary>
    public List<ResourceInfo> taskList = new List<ResourceInfo>();
    public List<ResourceInfo> ResWebUrls = new List<ResourceInfo>();

    ~ResourceFileCompare()
    {
        checkOver = null;
        OnProgress = null;
        remoteConfig = localConfig = null;
        if (taskList != null)
        {
            taskList = null;
        }

        if (ResWebUrls != null)
        {
            ResWebUrls = null;
        }

        if (localConfigDic != null)
        {
            localConfigDic.Clear();
        }

        if (remoteConfigDic != null)
        {
            remoteConfigDic.Clear();
        }
    }

    /// <summary>
    /// compare local files md5 and version.
    /// </summary>
    /// <param name="remoteConfig"></param>
    public void CheckFiles(ResourceConfig remoteConfig, System.Action<bool, long> checkOver, System.Action<int, int, string> OnProgress)
    {
        TotalSize = 0;
        taskList.Clear();
        this.remoteConfig = remoteConfig;
        this.checkOver = checkOver;
        this.OnProgress = OnProgress;

        string localFilePath = VersionManager.Instance.ResourceConfigLocalPath;
        string fileMd5 = ResourceManager.GetMD5HashFromFile(localFilePath);
        // Whole-file check: when the md5 of the saved local config equals the server's res_md5,
        // the per-file comparison is skipped and checkOver gets true with a total of zero.
        if (string.IsNullOrEmpty(fileMd5) == false && fileMd5.Equals(VersionManager.Instance.serverVersion.cur.version_config.res_md5))
        {
            Debug.Log("<CheckFiles>:resMd5 == checksum No need to update!!!");
            if (checkOver != null)
            {
                checkOver(true, TotalSize);
                return;
            }
        }

        if (remoteConfig == null && checkOver != null)
        {
            checkOver(false, TotalSize);

            Debug.Log("<CheckFiles>:Error , remoteConfig == null.");

            return;
        }

        // An already loaded localConfig is reused; if the file cannot be read, an empty config
        // stamped with the remote version is used, so every remote entry counts as changed.
        if (localConfig == null)
        {
            //读取本地资源配置文件并计算需要更新的文件
            localConfig = Json.ReadJsonFile<ResourceConfig>(localFilePath, true);
            if (localConfig == null)
            {
                localConfig = new ResourceConfig();
                localConfig.version = remoteConfig.version;
            }
        }

        VersionManager.Instance.StartCoroutine(CompareFile());
    }

    IEnumerator CompareFile()
    {
        localConfigDic = localConfig.GetDictionary();
        // Yields between building the two dictionaries to spread the work over frames.
        yield return null;
        remoteConfigDic = remoteConfig.GetDictionary();

        List<string> keys = new List<string>(remoteConfigDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            string path = keys[i];
            ResourceInfo item = remoteConfigDic[path];
            if (!localConfigDic.ContainsKey(path) || localConfigDic[path].md5 != item.md5)
            {
                taskList.Add(item);
            }
            // Reports progress and yields a frame on every 20th entry and on the last one; e.g.
            // with 45 keys this happens at i = 0, 20, 40 and 44, reporting 1, 21, 41 and 45 of 45.
            if (i % 20 == 0 || i == keys.Count - 1)
            {
                if (OnProgress != null)
                {
                    OnProgress(i + 1, keys.Count, item.path);
                }

                yield return null;
            }
        }

        yield return null;
        GetDownloadFilesTotalSize();

        yield return null;
        if (checkOver != null)
        {
            checkOver(true, TotalSize);
        }
    }

    public long GetDownloadFilesTotalSize()
    {
        TotalSize = 0;
        ResWebUrls.Clear();
        if (taskList != null && taskList.Count > 0)
        {
            for (int i = 0; i < taskList.Count; i++)
            {
                TotalSize += taskList[i].size;
                ResWebUrls.Add(taskList[i]);
            }
        }
        return TotalSize;
    }

    public void OnDownloadOneFileOver(string fileUrl)
    {
        // Strips the writable root from the finished file's location to get the relative path that
        // the remote dictionary uses as its key.
        string path = fileUrl.Replace(ResourceManager.GetResourceWritePath(), "");
        if (localConfig == null)
        {
            localConfig = new ResourceConfig();
        }

        if (remoteConfigDic != null && remoteConfigDic.ContainsKey(path))
        {
            ResourceInfo info = remoteConfigDic[path];
            localConfig.resourceInfoList.Add(info);
        }
    }

    public void SaveProgress()
    {
        string localFilePath = VersionManager.Instance.ResourceConfigLocalPath;
        Json.WriteJson<ResourceConfig>(localConfig, localFilePath, true, false, false);
    }
}
