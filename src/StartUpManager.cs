/*
 * Boots the app from a scene MonoBehaviour: Start checks the environment, records itself as the
 * static instance, keeps the screen awake, sets up HTTP and adds the AppView, then initialises the
 * language. Only in the language init callback does Init attach the Lua, patch, thread, download,
 * resource, panel and game manager components to the main object.
 */
using System;
using UnityEngine;
using FenreLin.AppMain;
using FenreLin;
using LuaInterface;
using BestHTTP;
using LuaFramework;

public class StartUpManager : MonoBehaviour
{
    public static StartUpManager instance;

    private void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        Debug.Log("~StartUp >> Time=" + Time.realtimeSinceStartup);
        Debug.Log("~check >> Environment.TickCount=" + Environment.TickCount);
        if (!Util.CheckEnvironment())
        {
            return;
        }
        InitStartUp();
        ZenretecCreate.main.gameObject.AddComponent<AppView>();
        // An unset saved language reads as AppLanguage.no and falls back to English; either way
        // the manager components are added only after the language init callback runs.
        AppLanguage saveLang = LocalData.Read<AppLanguage>("language", AppLanguage.no);
        if (saveLang == AppLanguage.no)
        {
            LanguageManager.Instance.Init(AppLanguage.en, () =>
            {
                VersionManager.Instance.appLanguage = AppLanguage.en;
                Init();
            });
        }
        else
        {
            LanguageManager.Instance.Init(saveLang, () =>
            {
                VersionManager.Instance.appLanguage = saveLang;
                Init();
            });
        }
    }

    private void Init()
    {
        ZenretecCreate.main.gameObject.AddComponent<LuaManager>();
        ZenretecCreate.main.gameObject.AddComponent<LuaPatchManager>();
        ZenretecCreate.main.gameObject.AddComponent<ThreadManager>();
        ZenretecCreate.main.gameObject.AddComponent<DownloadManager>();
        ZenretecCreate.main.gameObject.AddComponent<ResourceManager>();
        ZenretecCreate.main.gameObject.AddComponent<PanelManager>();
        ZenretecCreate.main.gameObject.AddComponent<GameManager>();
    }

    void InitStartUp()
    {
        instance = this;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        ZenretecCreate.main.SetCurrentModule();
        HTTPManager.Setup();
    }
}
