using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Owns the Lua state, with the C# classes bound by LuaBinder: runs chunks and calls Lua
/// functions for the C# side.
/// </summary>
public class LuaManager : MonoBehaviour
{
    public static LuaManager Instance { get; private set; }

    private LuaState lua;

    void Awake()
    {
        Instance = this;
        lua = new LuaState();
        lua.Start();
        LuaBinder.Bind(lua);
    }

    /// <summary>Loads the start's Lua module from the extracted scripts (LuaConst.luaResDir).</summary>
    public void InitStart()
    {
        lua.DoString("package.path = '" + LuaConst.luaResDir.Replace('\\', '/') + "/?.lua;' .. package.path", "LuaManager.InitStart");
        lua.DoString("require 'GameManager'", "LuaManager.InitStart");
    }

    public void DoString(string chunk, string chunkName)
    {
        lua.DoString(chunk, chunkName);
    }

    /// <summary>Calls a global Lua function by its dotted name; null when there is no such function.</summary>
    public object[] CallFunction(string funcName, params object[] args)
    {
        LuaFunction func = lua.GetFunction(funcName);
        if (func == null)
        {
            Debug.LogWarning("[LuaManager.CallFunction] no Lua function " + funcName);
            return null;
        }
        try
        {
            return func.Call(args);
        }
        finally
        {
            func.Dispose();
        }
    }

    void OnDestroy()
    {
        if (lua != null)
        {
            lua.Dispose();
            lua = null;
        }
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
