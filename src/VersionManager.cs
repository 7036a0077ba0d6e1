/*
 * Drives the version and resource update flow at startup as a singleton behaviour, reporting
 * results to Lua callbacks and plain delegates. It fetches server version info and the current
 * client config, then CheckNewVersion picks an app update mode and a resource update mode from
 * version numbers and md5s, exposed as ints through static properties. Resource updates download
 * the resource config to a .temp file beside the local .json, compare it through a
 * ResourceFileCompare held in filesCompare, and hand the changed files to the multi-threaded
 * downloader. Client updates fetch the package under an md5-named file, resume or restart it,
 * verify its md5 and install it.
 */
using UnityEngine;
using System.IO;
using System;
using LuaFramework;
using LuaInterface;
using FenreLin;
using FenreLin.AssetBundles;
using BestHTTP;

/// <summary>
/// Serialized description of a client package: target version, package path, expected size and md5,
/// plus downloadProgress, the bytes already fetched; CheckNewVersion treats downloadProgress
/// differing from size as an unfinished download.
/// </summary>
[System.Serializable]
public class ClientConfig
{
    public float newVersion;
    public string updateApkPath;
    public long size;
    public long bytelen;
    public string md5;
    public long downloadProgress;
}

public class VersionManager : SingletonBehaviour<VersionManager>
{
    public bool showLog = false; //log 开关
    /// <summary>
    /// With both skip flags set, GetServerVersion and GetServerClientConfig go straight to login;
    /// CheckNewVersion also forces the matching mode to NoUpdate when a flag is set.
    /// </summary>
    public bool skipVersionUpdate = true; //跳过版本更新开关
    /// <summary>
    /// Cleared by Skip whenever asset bundles are in use, so resources are then always checked.
    /// </summary>
    public bool skipResUpdate = false; //跳过资源更新开关

    public ClientType clientType = ClientType.stable; //当前客户端类型，

    public string productName = "woogicreate";

    public string projectName = "WCR_";

    public int currentVersion = 126;

    public int buildNumber = 14;

    public int[] raceVersion = new int[] {0, 2};

    #region config

    [SerializeField] private AppLanguage language;
    [Header("current version config(http,second)")] public float curVertimeout = 5f;
    public float curVerCTimeout = 5f;
    [Header("res or max version config(http,second)")] public int resTimeout = 5;
    public int resWriteTimeout = 5;
    private AppLanguage resLanguage;
    /// <summary>
    /// Int views for Lua of the two static modes, holding whatever CheckNewVersion set last.
    /// </summary>
    public static  int   updateMode { get { return (int) update_Mode; } }
    public static  int   resUpdateMode { get { return (int) resUpdate_Mode; } }
    private static VersionUpdateMode update_Mode     = VersionUpdateMode.Normal;
    private static ResUpdateMode     resUpdate_Mode  = ResUpdateMode.Normal;
    private        string            langResPath;
    #endregion

    public VersionData.ServerVersion serverVersion;
    public ClientConfig              clientConfig = null;
    /// <summary>
    /// The downloaded remote resource config, read from the .temp file by CheckingResourceFiles and
    /// written to the local .json by SaveResourceConfig.
    /// </summary>
    public static ResourceConfig     resConfig    = null;
    public int languageVersion;
    [HideInInspector] public int svnVersion;
    private ResourceFileCompare filesCompare;

    /// <summary>
    /// Only a real change stores the value, dispatches the language-change event and refreshes
    /// national data when a nationality manager exists; assigning the same value does nothing.
    /// </summary>
    public AppLanguage appLanguage
    {
        get { return language; }
        set
        {
            if (language != value)
            {
                language = value;
                LanguageManager.Instance.DispatchEvent(CommonEventType.LANGUANGE_CHANGE, null);
                if (NationalityManager.hasInstance)
                {
                    NationalityManager.Instance.UpdateNationalData();
                }
            }
        }
    }

    public string languageToString { get { return language.ToString(); } }
    public string Reslanguage { get { return resLanguage.ToString(); } }

    #region 最新客户端配置
    /// <summary>
    /// Combines the writable root with the local form of clientConfig.updateApkPath, so
    /// clientConfig must already be loaded.
    /// </summary>
    public string ClientAPkLocalPath
    {
        get
        {
            return Path.Combine(ResourceManager.GetResourceWritePath(),
                                VersionTool.GetLocaResourcePath(clientConfig.updateApkPath));
        }
    }

    string clientConfigName;
    /// <summary>
    /// Built on first read from the platform and client type in VersionData and then cached, so
    /// later changes to those do not alter it.
    /// </summary>
    public string ClientConfigName
    {
        get
        {
            if (clientConfigName == null)
            {
                clientConfigName = VersionTool.GetClientConfigName(VersionData.VersionInfo.platform, clientType);
            }
            return clientConfigName;
        }
    }
    string clientConfigPath;
    public string ClientConfigLocalPath
    {
        get
        {
            if (clientConfigPath == null)
            {
                clientConfigPath = Path.Combine(ResourceManager.GetResourceWritePath(), ClientConfigName);
            }
            return clientConfigPath;
        }
    }

    /// <summary>
    /// Server-relative paths are project prefix plus version folder, e.g. projectName WCR_ and
    /// currentVersion 126 give WCR_126/ followed by the config name; the max variant uses the
    /// server's max version instead.
    /// </summary>
    public string CurrentClientConfigServerPath
    {
        get { return projectName + currentVersion + "/" + ClientConfigName; }
    }

    public string MaxClientConfigServerPath
    {
        get { return projectName + NewVersion + "/" + ClientConfigName; }
    }
    string resourceConfigName;
    public string ResourceConfigName
    {
        get
        {
            if (resourceConfigName == null)
            {
                resourceConfigName = VersionTool.GetResourceConfigName(VersionData.VersionInfo.platform, clientType);
            }
            return resourceConfigName;
        }
    }
    protected override void OnDestroy()
    {
        resConfig = null;
        clientConfig = null;
        filesCompare = null;
        base.OnDestroy();
    }
    string resourceConfigPath;
    public string ResourceConfigLocalPath
    {
        get
        {
            if (resourceConfigPath == null)
            {
                resourceConfigPath = Path.Combine(ResourceManager.GetResourceWritePath(), ResourceConfigName);
            }
            return resourceConfigPath;
        }
    }

    public string ResourceConfigServerPath
    {
        get { return projectName + currentVersion + "/" + ResourceConfigName; }
    }

    #endregion

    #region 服务器最新版本信息

    /// <summary>
    /// Both read serverVersion.max, which CheckNewVersion must have parsed first.
    /// </summary>
    public float NewVersion
    {
        get { return serverVersion.max.version; }
    }

    public string NewVersionAndBuildNumber
    {
        get { return serverVersion.max.config.new_version; }
    }

    #endregion

    #region 当前VersionManager 初始化

    void Awake()
    {
        // Registers the singleton and publishes platform, version number, client type and app name
        // to VersionData.VersionInfo, which the config names and server requests read later.
        Instance = this;
        VersionData.VersionInfo.platform = GetRuntimePlatform();
        VersionData.VersionInfo.number = currentVersion;
        VersionData.VersionInfo.type = clientType;
        VersionData.VersionInfo.appName = productName;
    }

    #endregion

    #region 保存客户端配置

    public void SaveClientConfig()
    {
        string localFilePath = ClientConfigLocalPath;
        Json.WriteJson<ClientConfig>(clientConfig, localFilePath, false, false, false);
    }

    #endregion

    #region 保存资源配置

    public void SaveResourceConfig()
    {
        string localFilePath = ResourceConfigLocalPath;
        Json.WriteJson<ResourceConfig>(resConfig, localFilePath, true, false, false);
    }

    #endregion

    #region 跳转到登陆页面

    public void GotoLogin()
    {
        // Calls the Lua GameManager's OnResUpgradeComplete to continue past the update step.
        Util.CallMethod("GameManager", "OnResUpgradeComplete");
    }

    /// <summary> AppView中切换场景时使用 </summary>
    public void GoToLogin()
    {
        // Initialises the asset bundle manager before switching the game logic and module to
        // login.
        ResourceManager.InitABManger();
        GameManager.Instance.DoLogic(StartUpLogic.Login);
        ZenretecCreate.main.GotoTargetModule(ZenretecCreate.Module.Login);
    }

    #endregion


    #region 设备类型
    /// <summary>
    /// Editor and player map to the same value on Windows and macOS; any other runtime gives
    /// unknown.
    /// </summary>
    public Platform GetRuntimePlatform()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
        {
            return Platform.win;
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            return Platform.mac;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return Platform.and;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Platform.ios;
        }
        return Platform.unknown;

    }

    #endregion

    #region 检查是否强制更新

    public void CheckForceUpdate(LuaFunction OnCheckOver)
    {
        Debug.Log("CheckForceUpdate_0");
        ServerManager.Instance.CheckSpecialLimit();
        // The download-URL request is sent only after the language pack check completes.
        LanguageManager.Instance.CheckLanguagePack(()=> 
        {
            Debug.Log("[VersionManager.CheckForceUpdate] send: 'Server.getDownloadURL' request.");
            HttpRequesInServerMgr.SendHttpRequest<ForceUpdateProcess.Request>(new ForceUpdateProcess.Request
            {
                app = Instance.productName,
                app_key = Instance.clientType.ToString(),
                app_version = Instance.currentVersion.ToString(),
                platform = VersionData.VersionInfo.platform.ToString(),
                user_id = "0",
                cmd = "Server.getDownloadURL"
            }, ServerManager.Instance.HttpAddress, (data) =>
            {
                // A non-empty response is taken as a forced-update location: it is stored for
                // ForceUpdateProcess, that component is attached and Lua gets true; an empty or
                // missing response gives Lua false.
                if (data != null && !string.IsNullOrEmpty(data.Content))
                {
                    Debug.Log("[VersionManager.CheckForceUpdate] response: 'Server.getDownloadURL' url:" + data.Content);
                    ForceUpdateProcess.ResPath = data.Content;
                    this.gameObject.AddComponent<ForceUpdateProcess>();
                    if (OnCheckOver != null)
                    {
                        OnCheckOver.Call(true, data);
                    }
                }
                else
                {
                    Debug.Log("[VersionManager.CheckForceUpdate] response: 'Server.getDownloadURL', Skip the url upgrade.");
                    if (OnCheckOver != null)
                    {
                        OnCheckOver.Call(false, data);
                    }
                }
            }, null, curVertimeout, curVerCTimeout);

        });
    }

#endregion

#region 获取服务器更新信息（包括资源、客户端更新版本）

    public void GetServerVersion(LuaFunction OnServerVersion) 
    {
        GameManager.Instance.DoLogic(StartUpLogic.CheckVersion);
        // Skip is checked before any request; with both skip flags set the version check is
        // bypassed and login starts.
        if (Skip())
        {
            GotoLogin();
            return;
        }

        string httpAddress = ServerManager.Instance.HttpAddress;
    
        Debug.Log("<GetVersion>： url = " + httpAddress);

        PhpManager.main.GetServerVersion(VersionData.VersionInfo.platform.ToString(), VersionData.VersionInfo.type.ToString(), this.currentVersion.ToString(),
            delegate (string text) {
                Debug.Log("<GetVersion>: data = " + text );
                Debug.Log("<GetVersion>: currentVersion = " + this.currentVersion );

                // A null response becomes an empty string so the Lua callback always gets a
                // string; CheckNewVersion treats empty input as a network error.
                if (string.IsNullOrEmpty(text))
                {
                    text = "";
                }

                OnServerVersion.Call(text);
            });
    }

    /// <summary>
    /// 资源跳过和版本跳过
    /// </summary>
    private bool Skip()
    {
        // This also changes state: with asset bundles in use skipResUpdate is switched off, e.g.
        // both flags true then returns false and leaves skipResUpdate false for CheckNewVersion.
        if (ABConst.isUseAB && skipResUpdate)
        {
            skipResUpdate = false;
        }

        if (skipVersionUpdate && skipResUpdate)
        {
            Debug.LogFormat("<GetVersion>: skipVersionUpdate={0},skipResUpdate={1},-- currentVersion={2}",
                skipVersionUpdate, skipResUpdate, currentVersion);
            return true;
        }
        return false;
    }

    public void GetServerClientConfig(LuaFunction callback) 
    {
        if (Skip())
        {
            GotoLogin();
            return;
        }

        string clientConfigUrl = ServerManager.Instance.GetResUrl() + CurrentClientConfigServerPath;
        Debug.Log("GetClientConfig:  url=" + clientConfigUrl);
        DownloadManager.Instance.DownloadTextFile(clientConfigUrl, (data, error, len) =>
        {
            // clientConfig keeps its previous value when no text comes back; a config without md5
            // counts as failure and Lua receives an empty string instead of the data.
            if (!string.IsNullOrEmpty(data))
            {
                Debug.Log("GetCurrentClientConfig:  data=" + data);
                clientConfig = Json.DeserializeJson<ClientConfig>(data, false, false);
            }
            if ((clientConfig == null || string.IsNullOrEmpty(clientConfig.md5)))
            {
                Debug.Log("GetCurrentClientConfig:  download client config fail.   error:" + error);
                if (callback != null)
                {
                    callback.Call("");
                }
            }
            else
            {
                if (callback != null)
                {
                    callback.Call(data);
                }
            }
        }, curVertimeout, curVerCTimeout, true);
    }

    #endregion

    #region 资源更新、客户端更新验证

    public int CheckNewVersion(string serverVersionJson)
    {
        // Both modes are reset first, so a failed parse returns Normal and leaves the resource
        // mode at Normal.
        update_Mode = VersionUpdateMode.Normal;
        resUpdate_Mode = ResUpdateMode.Normal;
        serverVersion = Json.DeserializeJson<VersionData.ServerVersion>(serverVersionJson, false, false);
        // On empty input or an empty parsed result, a retry popup re-runs the Lua CheckVersion
        // when confirmed, and Normal is returned.
        if (string.IsNullOrEmpty(serverVersionJson) || serverVersion.IsNull)
        {
            ErrorPopupManager.Instance.ShowNetworkErrorRetry(() =>
            {
                Util.CallMethod("GameManager", "CheckVersion", null);
            });
            return (int) update_Mode;
        }

        // A Lua patch string in the response is run once; isLauExecuted marks the parsed object so
        // it is not run again.
        if (!string.IsNullOrEmpty(serverVersion.luapatches) && !serverVersion.isLauExecuted)
        {
            Debug.Log("<CheckNewVersion>: Start Excute lua path action:" + serverVersion.luapatches);
            LuaManager.Instance.DoString(serverVersion.luapatches, "LuaState.DoString");
            serverVersion.isLauExecuted = true;
        }
        ClientConfig localClientConfig = null;
        if (File.Exists(ClientConfigLocalPath))
        {
            localClientConfig = Json.ReadJsonFile<ClientConfig>(ClientConfigLocalPath, false);
        }
        else
        {
            Debug.LogFormat("<CheckNewVersion>: {0}  File Not Exists!!  It is installed the first time ???", ClientConfigLocalPath);
        }

        if ((clientConfig == null || string.IsNullOrEmpty(clientConfig.md5)))
        {
            Debug.LogErrorFormat("<CheckNewVersion>: Whether the current version  {0} is not released ???", currentVersion);
        }

        Debug.Log("<CheckNewVersion>: local apkMd5=" + Json.SerializerJson<ClientConfig>(localClientConfig, false, false, false));
        Debug.Log("<CheckNewVersion>: server apkMd5=" + Json.SerializerJson<ClientConfig>(clientConfig, false, false, false));

        // The installed build is written as version.build, e.g. 126.14, or just 126 when
        // buildNumber is zero or less, to compare with the server's max new_version string.
        string currentApp = currentVersion + "." + buildNumber;
        if (buildNumber <= 0)
        {
            currentApp = currentVersion.ToString();
        }
        // MustUpdate when the installed version is below the server minimum, above its maximum, or
        // equal to the maximum with a different build; e.g. min 120, max 126, new_version 126.15
        // and 126.14 installed give MustUpdate.
        if (currentVersion < serverVersion.min.version || currentVersion > serverVersion.max.version ||
            (currentVersion == serverVersion.max.version && currentApp != serverVersion.max.config.new_version))
        {
            update_Mode = VersionUpdateMode.MustUpdate;
        }
        else if (currentVersion != serverVersion.max.version || (currentVersion == serverVersion.max.version && (
                     localClientConfig != null && clientConfig != null
                     && (localClientConfig.md5 != clientConfig.md5 ||
                         (localClientConfig.newVersion == clientConfig.newVersion
                          && localClientConfig.downloadProgress != localClientConfig.size))))
                 )
        {
            // Optional update when below the maximum, or at it while both local and server configs
            // exist and either their md5s differ or the same version's local package is only
            // partly downloaded.
            update_Mode = VersionUpdateMode.NoMustUpdate;
        }
        else
        {
            update_Mode = VersionUpdateMode.NoUpdate;
            // With the version current but no local client config yet, the server config is marked
            // fully downloaded and saved as the local record for later comparisons.
            if (currentVersion == serverVersion.max.version && localClientConfig == null)
            {
                if (clientConfig != null)
                {
                    clientConfig.downloadProgress = clientConfig.size;
                }

                SaveClientConfig();
            }
        }

        //local files md5
        string localResMd5 = ResourceManager.GetMD5HashFromFile(ResourceConfigLocalPath);
        Debug.Log("<CheckNewVersion>: local resMd5=" + localResMd5);
        Debug.Log("<CheckNewVersion>: server resMd5=" + serverVersion.cur.version_config.res_md5);
        // The resource mode compares the md5 of the whole local resource config with the server's
        // res_md5; an empty local hash also means MustUpdate.
        if ((string.IsNullOrEmpty(localResMd5) || localResMd5 != serverVersion.cur.version_config.res_md5))
        {
            resUpdate_Mode = ResUpdateMode.MustUpdate;
        }
        else
        {
            resUpdate_Mode = ResUpdateMode.NoUpdate;
        }

        // Skip flags are applied last, so they override any version or md5 result.
        if (skipResUpdate)
        {
            Debug.Log("<CheckNewVersion>: skipResUpdate=" + skipResUpdate);
            resUpdate_Mode = ResUpdateMode.NoUpdate;
        }

        if (skipVersionUpdate)
        {
            Debug.Log("<CheckNewVersion>: skipVersionUpdate=" + skipVersionUpdate);
            update_Mode = VersionUpdateMode.NoUpdate;
        }

        // Only the app mode is returned; the resource mode is read through resUpdateMode.
        return (int) update_Mode;
    }

    /// <summary>
    /// 下载最新版本的客户端配置。
    /// </summary>
    /// <param name="OnDownloadOver"></param>
    /// <param name="OnDownloadProgress"></param>
    public void DownloadMaxVersionClientConfig(Action<bool, string, long> OnDownloadOver,
        Action<long, long, string> OnDownloadProgress)
    {
        string clientConfigURL = ServerManager.Instance.GetResUrl() + MaxClientConfigServerPath;
        string savePath = ClientConfigLocalPath;
        // Saves to a .temp file beside the local .json, which CheckingMaxVersionClient later
        // reads; a stale .temp is deleted first and a failed delete is only logged.
        savePath = savePath.Replace(".json", ".temp");
        try
        {
            if (File.Exists(savePath))
            {
                File.Delete(savePath);
            }
        }
        catch (Exception e)
        {
            Debug.Log("[versionManager.DownloadMaxVersionClientConfig] " + e);
        }
        DownloadManager.Instance.DownloadFileByUnityWebRequest(clientConfigURL, savePath, OnDownloadOver,
            OnDownloadProgress, false);
    }

    /// <summary>
    /// 下载资源配置（最新版本的客户端预制的配置信息）。
    /// </summary>
    /// <param name="OnDownloadOver"></param>
    /// <param name="OnDownloadProgress"></param>
    public void DownloadResourceConfig(Action<bool, string, long> OnDownloadOver,
        Action<long, long, string> OnDownloadProgress)
    {

        GameManager.Instance.DoLogic(StartUpLogic.DownloadConfig);
        string resourceURL = ServerManager.Instance.GetResUrl() + ResourceConfigServerPath;
        string savePath = ResourceConfigLocalPath;
        // The new resource config also goes to .temp beside the local one, where
        // CheckingResourceFiles reads it.
        savePath = savePath.Replace(".json", ".temp");
        try
        {
            if (File.Exists(savePath))
            {
                File.Delete(savePath);
            }
        }
        catch (Exception e)
        {
            Debug.Log("[versionManager.DownloadMaxVersionClientConfig] " + e);
        }
        DownloadManager.Instance.DownloadFileByUnityWebRequest(resourceURL, savePath, OnDownloadOver,
            OnDownloadProgress, false);
    }

    /// <summary>
    /// 检查本次准备跟新的资源文件。
    /// </summary>
    /// <param name="checkOver"></param>
    /// <param name="OnProgress"></param>
    public void CheckingResourceFiles(System.Action<bool, long> checkOver, System.Action<int, int, string> OnProgress)
    {
        GameManager.Instance.DoLogic(StartUpLogic.CheckingFiles);
        // The .temp config becomes resConfig and the remote side of a fresh ResourceFileCompare,
        // whose result reaches checkOver.
        resConfig = Json.ReadJsonFile<ResourceConfig>(ResourceConfigLocalPath.Replace(".json", ".temp"),true);
        filesCompare = new ResourceFileCompare();
        filesCompare.CheckFiles(resConfig, checkOver, OnProgress);
    }

    public void SaveDownloadFilesProgress()
    {
        // Both progress methods do nothing until CheckingResourceFiles has created filesCompare.
        if (filesCompare != null)
        {
            filesCompare.SaveProgress();
        }
    }

    public void CacheDownloadFilesProgress(string path)
    {
        if (filesCompare != null)
        {
            filesCompare.OnDownloadOneFileOver(path);
        }
    }

    /// <summary>
    /// 检查下载好的新版本客户端配置。
    /// </summary>
    /// <param name="OnCheckingOver"></param>
    public void CheckingMaxVersionClient(Action<bool, long> OnCheckingOver)
    {
        string path = ClientConfigLocalPath;
        path = path.Replace(".json", ".temp");
        // clientConfig is replaced by whatever the .temp read returns; on success the new package
        // size is reported, otherwise false with zero.
        clientConfig = Json.ReadJsonFile<ClientConfig>(path, false);
        Debug.Log("<CheckingMaxVersionClient>: New Client =" + Json.SerializerJson<ClientConfig>(clientConfig, false, false, false));
        if (clientConfig != null)
        {
            if (OnCheckingOver != null)
            {
                OnCheckingOver(true, clientConfig.size);
            }
        }
        else
        {
            if (OnCheckingOver != null)
            {
                OnCheckingOver(false, 0);
            }
        }
    }

    /// <summary>
    /// 开始下载本次更新的资源文件。
    /// </summary>
    /// <param name="DownloadFilesOver"></param>
    /// <param name="DownloadFilesProgress"></param>
    public void StartDownLoadFiles(Action<bool, string, long> DownloadFilesOver,
        Action<long, long, string> DownloadFilesProgress)
    {
        GameManager.Instance.DoLogic(StartUpLogic.DownloadFiles);
        Debug.Log("StartDownLoadFiles: url=" + ServerManager.Instance.GetResUrl() + ",deviceModel="+ SystemInfo.deviceModel);
        // Relies on filesCompare from CheckingResourceFiles; its ResWebUrls holds the changed
        // entries gathered by the compare.
        DownloadFileMultiThread.Instance.DownloadFileMultifile(filesCompare.ResWebUrls, DownloadFilesOver,
            DownloadFilesProgress);
    }

    /// <summary>
    /// 开始下载新版客户端。
    /// </summary>
    /// <param name="OnDownloadOver"></param>
    /// <param name="OnDownloadProgress"></param>
    public void StartDownLoadNewClient(string url, Action<bool, string, long> OnDownloadOver,
        Action<long, long, string> OnDownloadProgress)
    {
        GameManager.Instance.DoLogic(StartUpLogic.DownloadApp);
        Debug.LogFormat("StartDownLoadNewClient: Start downloading new client：currentVersion={0}.{1} ,NewVersion={2}", currentVersion,
            buildNumber,
            NewVersionAndBuildNumber);

        string savePath = ClientAPkLocalPath;
        // The partial download lives in the package's folder but is named by the expected md5, and
        // is renamed to the package name only when complete.
        string[] s = savePath.Split('/');
        s[s.Length - 1] = clientConfig.md5;
        string saveMD5Path = string.Join("/", s);
        string clientConfigPath = ClientConfigLocalPath;

        DownloadNewResState state = DownloadNewResState.Normal;
        ClientConfig localClientConfig = Json.ReadJsonFile<ClientConfig>(clientConfigPath, false);
        // An existing package with matching md5 is done, otherwise refetched. Failing that, a
        // partial file longer than size is refetched, one equal to size is renamed and checked, a
        // shorter one resumes; e.g. size 1000 with 400 bytes on disk sets downloadProgress to 400.
        // No file means a fresh download.
        if (File.Exists(savePath))
        {
            if (Util.md5file(savePath).Equals(clientConfig.md5))
            {
                state = DownloadNewResState.Normal; // 已经存在安装包。 Whether the installation package exists.
            }
            else
            {
                state = DownloadNewResState.ReDownload; // 需要重新下载安装包。 Reload installation pack.
            }
        }
        else if (File.Exists(saveMD5Path))
        {
            FileInfo fileInfo = new FileInfo(saveMD5Path);
            if (fileInfo != null)
            {
                long bytelen = fileInfo.Length;
                if (clientConfig.size < bytelen)
                {
                    state = DownloadNewResState.ReDownload; // 需要重新下载安装包。 Reload installation pack.
                }
                else if (clientConfig.size == bytelen) // 文件下载完成。 Download finished.
                {
                    fileInfo.MoveTo(savePath);
                    if (Util.md5file(savePath).Equals(clientConfig.md5))
                    {
                        state = DownloadNewResState.Normal;
                    }
                    else
                    {
                        state = DownloadNewResState.ReDownload;
                    }
                }
                else
                {
                    clientConfig.downloadProgress = bytelen;
                    state = DownloadNewResState.BreakPoint; // 进行断点续传。 Breakpoint rekindle.
                }
            }
            else
            {
                state = DownloadNewResState.ReDownload;
            }
        }
        else
        {
            state = DownloadNewResState.ReDownload; // 需要重新下载安装包。 Reload installation pack.
        }

        switch (state)
        {
            case DownloadNewResState.Normal:
                OnDownloadOver(true, "OK", clientConfig.downloadProgress);
                return;
            case DownloadNewResState.BreakPoint:
                // Resume progress is reported against bytelen from the local config, or from the
                // server config when no local one was read.
                OnDownloadProgress(clientConfig.downloadProgress, (localClientConfig ?? clientConfig).bytelen, "start BreakPoint.");
                break;
            case DownloadNewResState.ReDownload:
                // A restart removes the package, the local client config and the partial file,
                // then saves the current config with progress zero as the new local record.
                if (File.Exists(savePath))
                {
                    File.Delete(savePath);
                }

                if (File.Exists(clientConfigPath))
                {
                    File.Delete(clientConfigPath);
                }

                if (File.Exists(saveMD5Path))
                {
                    File.Delete(saveMD5Path);
                }

                clientConfig.downloadProgress = 0;
                SaveClientConfig();
                break;
        }

        Debug.LogFormat(
            "StartDownLoadNewClient: Resume from break point {0}/{1}",
            clientConfig.downloadProgress, clientConfig.size);
        Debug.Log("StartDownLoadNewClient: save path" + saveMD5Path);

        // An empty url falls back to the resource server plus updateApkPath; the new version
        // string is then appended as a query parameter.
        string url_ = url;
        if (string.IsNullOrEmpty(url_))
        {
            url_ = ServerManager.Instance.GetResUrl() + clientConfig.updateApkPath;
        }

        url_ = url_ + "?version=" + NewVersionAndBuildNumber;
        Debug.LogFormat("[StartDownLoadNewClient]: url={0},md5={1},savePath:{2}", url_,saveMD5Path,savePath);
        DownloadManager.Instance.DownloadFileByUnityWebRequest(url_, saveMD5Path,
            (state_, msg, len) =>
            {
                // After a successful download the partial file is renamed to the package and its
                // md5 checked; a mismatch or missing file is reported as failure with a message.
                if (state_)
                {
                    if (File.Exists(saveMD5Path))
                    {
                        FileInfo fileInfo = new FileInfo(saveMD5Path);
                        fileInfo.MoveTo(savePath);
                        if (Util.md5file(savePath).Equals(clientConfig.md5))
                        {
                            OnDownloadOver(state_, msg, len);
                            return;
                        }
                        OnDownloadOver(false, savePath + ",File error,MD5 different, Please download again", len);
                    }
                    else
                    {
                        OnDownloadOver(false, savePath + ",File error,File does not exist, Please download again", len);
                    }
                }
                else
                {
                    OnDownloadOver(state_, savePath + " " + msg, len);
                }
            }, OnDownloadProgress, true);
    }

    public void ResetFastestServer()
    {
        // Moves the server manager on to its next resource URL; without a server manager nothing
        // happens.
        if (ServerManager.hasInstance)
        {
            string resUrl = ServerManager.Instance.GotoNextResourceUrl();
            Debug.Log("<ResetFastestServer> :resUrl=" + resUrl);
        }
    }

    #endregion

    #region 客户端更新安装

    /// <summary>
    /// Can install new version client.
    /// </summary>
    /// <returns></returns>
    public bool NeedInstallNewCilent()
    {
        // No install when version updates are skipped, the mode is NoUpdate, or on iOS and macOS
        // players.
        if (skipVersionUpdate || updateMode == (int) VersionUpdateMode.NoUpdate)
        {
            return false;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 开始安装新版客户端，并退出。
    /// </summary>
    /// <param name="isSilent"></param>
    public void StartInstallClient(bool isSilent)
    {
        string resURL = ServerManager.Instance.GetResUrl();
        PhpManager.main.StopUpgrade(resURL, "200");
        // In the editor nothing is installed and the flow goes to login; elsewhere saved passwords
        // are cleared, the package is installed if a client config exists, and the app quits.
        if (Application.isEditor)
        {
            Debug.Log("<StartInstallClient>:isEditor No installation required. Enter login...");
            GotoLogin();
            return;
        }

        Debug.Log("C# StartInstallClient");
        UserManager.ForgetAllPassword();
        if (clientConfig != null)
        {
            string path = VersionTool.GetLocaResourcePath(clientConfig.updateApkPath);
            ClientUpdate.InstallNewClient(VersionData.VersionInfo.platform, path, isSilent,
                VersionManager.Instance.clientType, VersionManager.Instance.productName);
        }
        QuitGame();
    }

    public static bool AutoSkipAppStore()
    {
        return false;
    }

    #endregion

    public bool HasNetwork()
    {
        return NetworkStatus.GetStatus() == NetworkStatus.State.connect;
    }

    public void QuitGame()
    {
        Debug.Log("~~ QuitGame");
        ZenretecCreate.main.CloseApplication();
    }

    /// <summary>
    /// 打开Log开关
    /// </summary>
    public void Log(object str)
    {
        if (showLog)
        {
            Debug.Log(str);
        }
    }
}
