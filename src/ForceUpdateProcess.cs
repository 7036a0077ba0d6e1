using System.Net;
using System.IO;
using System;
using System.Diagnostics;
using UnityEngine.EventSystems;
using UnityEngine;
using FenreLin.AppMain;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using LuaFramework;
using FenreLin.Language;
using UnityEngine.Networking;

public class ForceUpdateProcess : MonoBehaviour
{
    public class Request
    {
        public string cmd;
        public string app;
        public string platform;
        public string app_key;
        public string app_version;
        public string user_id;
        public string channel = FenreLin.Channel.GetChannel;
    }

    public static string ResPath = "";
    private WWW download;


    private bool TestNetWorkErro;

    void OnDestroy()
    {
        download = null;
    }

    void Start()
    {
        if (TestNetWorkErro)
        {
            ResPath += "TestURL";
            TestNetWorkErro = false;
        }
        else
        {
            ResPath = ResPath.Replace("TestURL", "");
        }
        WebRequest httpRequest = WebRequest.Create(ResPath);
        httpRequest.Method = "HEAD";
        float fileS = 0;

        try
        {
            using (WebResponse httpResponse = httpRequest.GetResponse())
            {
                float.TryParse(httpResponse.ContentLength.ToString(), out fileS);
            }
        }
        catch (Exception ex)
        {
            PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName,
                                               VersionData.VersionInfo.platform.ToString(),
                                               UserManager.current == null ? 0 : UserManager.current.ID, (int)VersionData.VersionInfo.number, "ForceUpdateProcess: Start >> " + ex.Message, (txt1) => { });

            //Popup and alert
            TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.CommonTips, "10"),
                                                ex.Message,
                                                RetryHandle,
                                                null,
                                                LanguangeEx.Lang(this, PanelEnum.CommonTips, "11"),
                                                LanguangeEx.Lang(this, PanelEnum.CommonTips, "5"));
            return;
        }
        fileS = fileS / 1024 / 1024;
        if (!Util.IsWifi)
        {
            PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName,
                                               VersionData.VersionInfo.platform.ToString(),
                                               UserManager.current == null ? 0 : UserManager.current.ID,
                                               (int)VersionData.VersionInfo.number,
                                               "ForceUpdateProcess: Start >> Do you want to update resource package withou Wifi? it is" ,
                                               (txt1) => { });
            TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.CommonTips, "10"),
                                              string.Format(LanguangeEx.Lang(this, PanelEnum.CommonTips, "12"), fileS.ToString("f2")), UpdateYes, UpdateNo, LanguangeEx.Lang(this, PanelEnum.CommonTips, "4"),
                                                LanguangeEx.Lang(this, PanelEnum.CommonTips, "5"));
            return;
        }
        UpdateYes();
    }

    private void RetryHandle()
    {
        Invoke("Start", .1f);
    }

    private void UpdateYes()
    {
        SingletonBehaviour<AppView>.Instance.ShowUI(LanguageManager.Instance.GetLanguageValue(PanelEnum.UpgradePanel, "30"), false, 0);
        download = new WWW(ResPath);
    }

    private void UpdateNo()
    {
        UnityEngine.Debug.LogError("Enter No Quit");
        Application.Quit();
    }

    void Update()
    {
        if (download != null)
        {
            SingletonBehaviour<AppView>.Instance.ShowUI(LanguageManager.Instance.GetLanguageValue(PanelEnum.SettingPlane, "42") + " " + (download.progress * 100).ToString("f2") + "%", false, 0);
            if (download.isDone)
            {
                if (!string.IsNullOrEmpty(download.error))
                {
                    PhpManager.main.SendUploadErrorLog(VersionData.VersionInfo.appName,
                                                        VersionData.VersionInfo.platform.ToString(),
                                                        UserManager.current == null ? 0 : UserManager.current.ID,
                                                        (int)VersionData.VersionInfo.number, "ForceUpdateProcess: Update >> " + download.error, (txt) => { });

                    TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.CommonTips, "10"),
                                                        download.error,
                                                        RetryHandle,
                                                        null,
                                                        LanguangeEx.Lang(this, PanelEnum.CommonTips, "11"),
                                                        LanguangeEx.Lang(this, PanelEnum.CommonTips, "8"));
                    download = null;
                    return;
                }
                UnityEngine.Debug.LogError("Download Finish  I  need Write File and  Start Excute  Install cmd");
                if (ResPath.EndsWith(".dll_win"))
                {
                    HandleDll(download.bytes);
                }
                else
                {
                    string savePath = ResourceManager.GetResourceWritePath() + ResPath.Substring(ResPath.LastIndexOf('/') + 1);
                    UnityEngine.Debug.LogError(savePath);
                    ResourceManager.WriteFile(savePath, download.bytes);
                    UserManager.ForgetAllPassword();

                    ClientUpdate.InstallNewClient(VersionData.VersionInfo.platform, savePath, true, SingletonBehaviour<VersionManager>.Instance.clientType, SingletonBehaviour<VersionManager>.Instance.productName);
                    ZenretecCreate.main.CloseApplication();
                }
                download = null;
            }
        }
    }

    void HandleDll(byte[] data)
    {
        File.WriteAllBytes(Application.dataPath + "/Managed/Assembly-CSharp.dll", data);
        Process.Start(Application.dataPath.Replace("_Data", ".exe"));
#if UNITY_EDITOR
        UnityEditor.EditorApplication.isPlaying = false;
#else
		Application.Quit();
#endif
    }
}
