using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LuaFramework;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Drives the start after the managers are added: it extracts the app's Lua scripts to the
/// writable folder, has ServerHostManager choose the servers, then starts Lua, whose module
/// GameManager checks the version and updates. mLogic is the start-up step now running.
/// </summary>
public class GameManager : SingletonBehaviour<GameManager>
{
    private const string filesList = "files.txt";

    public StartUpLogic mLogic;
    public LuaFunction OnPingServer;

    void Awake()
    {
        Instance = this;
        Debug.Log("[GameManager] added");
    }

    IEnumerator Start()
    {
        if (!IsResourceExtract())
        {
            DoLogic(StartUpLogic.ExtractResource);
            yield return OnExtractResource((done, total) => Debug.Log("[GameManager] extracted " + done + "/" + total));
        }
        DoLogic(StartUpLogic.CheckServers);
        ServerHostManager.instance.GetServerHostAndInit(OnServersChecked);
    }

    void OnServersChecked()
    {
        LuaManager.Instance.InitStart();
        Util.CallMethod("GameManager", "CheckVersion");
    }

    public void DoLogic(StartUpLogic logic)
    {
        mLogic = logic;
        Debug.Log("[GameManager.DoLogic] " + logic);
    }

    public void DoLogic(int logic)
    {
        DoLogic((StartUpLogic)logic);
    }

    public int GetLogic()
    {
        return (int)mLogic;
    }

    /// <summary>The scripts are extracted once the writable copy of the app's file list is the app's.</summary>
    public bool IsResourceExtract()
    {
        string extracted = Path.Combine(LuaConst.luaResDir, filesList);
        string app = Util.AppContentPath() + "lua/" + filesList;
        if (!File.Exists(extracted))
        {
            return false;
        }
        return !File.Exists(app) || File.ReadAllText(app) == File.ReadAllText(extracted);
    }

    /// <summary>Copies every script the app's lua/files.txt lists to LuaConst.luaResDir; progress gets (done, total).</summary>
    public IEnumerator OnExtractResource(Action<int, int> progress)
    {
        string from = Util.AppContentPath() + "lua/";
        string listPath = Path.Combine(LuaConst.luaResDir, filesList);
        yield return CopyFile(from + filesList, listPath);
        string[] files = File.ReadAllLines(listPath);
        for (int i = 0; i < files.Length; i++)
        {
            if (files[i].Trim().Length > 0)
            {
                yield return CopyFile(from + files[i].Trim(), Path.Combine(LuaConst.luaResDir, files[i].Trim()));
            }
            if (progress != null)
            {
                progress(i + 1, files.Length);
            }
        }
    }

    /// <summary>Copies a file of the app's content; on Android the content is read through WWW.</summary>
    public IEnumerator CopyFile(string infile, string outfile, bool isDecompress = false)
    {
        string dir = Path.GetDirectoryName(outfile);
        Directory.CreateDirectory(dir);
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(infile);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                File.WriteAllBytes(outfile, www.bytes);
            }
            else
            {
                Debug.LogError("[GameManager.CopyFile] " + infile + ": " + www.error);
            }
        }
        else
        {
            IOCopyFile(infile, outfile, false);
            yield return null;
        }
        if (isDecompress && File.Exists(outfile))
        {
            yield return UnzipFile(outfile, null);
        }
    }

    public void IOCopyFile(string infile, string outfile, bool isDecompress = false)
    {
        if (!File.Exists(infile))
        {
            Debug.LogError("[GameManager.IOCopyFile] no file " + infile);
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(outfile));
        File.Copy(infile, outfile, true);
        if (isDecompress)
        {
            LanguageManager.DecompressionZipFlie(outfile, Path.GetDirectoryName(outfile));
        }
    }

    /// <summary>Unpacks a zip beside itself, then calls done.</summary>
    public IEnumerator UnzipFile(string zipFile, Action done)
    {
        LanguageManager.DecompressionZipFlie(zipFile, Path.GetDirectoryName(zipFile));
        yield return null;
        if (done != null)
        {
            done();
        }
    }

    public bool HasNetwork()
    {
        return NetworkStatus.GetStatus() == NetworkStatus.State.connect;
    }

    /// <summary>Times count connection tests of the web API; callback gets the average in ms, or -1 when none answered.</summary>
    public void PingServer(LuaFunction callback, int count)
    {
        OnPingServer = callback;
        StartCoroutine(Ping(count));
    }

    IEnumerator Ping(int count)
    {
        long total = 0;
        int answered = 0;
        for (int i = 0; i < count; i++)
        {
            bool over = false;
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            PhpManager.main.Post(ServerManager.Instance.HttpAddress, "{\"cmd\":\"Server.connectionTest\"}", 3, 2, (ok, text) =>
            {
                if (ok && text == "ok")
                {
                    total += watch.ElapsedMilliseconds;
                    answered++;
                }
                over = true;
            });
            yield return new WaitUntil(() => over);
        }
        if (OnPingServer != null)
        {
            OnPingServer.Call(answered == 0 ? -1 : (int)(total / answered));
        }
    }

    /// <summary>The update is over: go to the login.</summary>
    public void OnStartGame()
    {
        VersionManager.Instance.GoToLogin();
    }

    /// <summary>The Lua side has no views of its own to open.</summary>
    public void OpenLuaMV()
    {
    }

    /// <summary>A log line from Lua, to the console.</summary>
    public void Log(string condition, string stackTrace, LogType type)
    {
        Debug.Log("[" + type + "] " + condition);
    }

    /// <summary>The console keeps no lines to clear.</summary>
    public void ClearLog()
    {
    }
}
