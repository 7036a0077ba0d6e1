/*
 * Holds static paths and switches for the Lua runtime; luaResDir is built from the persistent data
 * path and osDir, giving a path ending in "/Win/Lua".
 */
using UnityEngine;
/// <summary>
/// Lua配置
/// </summary>
public static class LuaConst
{
    /// <summary>
    /// Lua代码路径
    /// </summary>
    public static string luaDir = Application.dataPath + "/LuaFramework/Lua";
    public static string toluaDir = Application.dataPath + "/LuaFramework/ToLua/Lua";

    public static string osDir = "Win";
    public static string luaResDir = string.Format("{0}/{1}/Lua", Application.persistentDataPath, osDir);

    /// <summary>
    /// ZeroBraneStudio目录
    /// </summary>
    public static string zbsDir = @"D:/ZeroBraneStudio/lualibs/mobdebug";
    public static bool openLuaSocket = true;
    public static bool openLuaDebugger = false;
}
