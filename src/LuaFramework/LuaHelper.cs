using System;
using System.Reflection;
using LuaInterface;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// What Lua reaches through the static table LuaHelper: types by name, the managers, and the
    /// calls of Lua functions with a reply.
    /// </summary>
    public static class LuaHelper
    {
        /// <summary>A type by its full name, looked for in every loaded assembly; null when none has it.</summary>
        public static Type GetType(string classname)
        {
            Type type = Type.GetType(classname);
            if (type != null)
            {
                return type;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(classname);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        public static GameManager GetGameManager()
        {
            return UnityEngine.Object.FindObjectOfType<GameManager>();
        }

        public static PanelManager GetPanelManager()
        {
            return UnityEngine.Object.FindObjectOfType<PanelManager>();
        }

        public static ResourceManager GetResManager()
        {
            return UnityEngine.Object.FindObjectOfType<ResourceManager>();
        }

        public static DownloadManager GetDownloadManager()
        {
            return UnityEngine.Object.FindObjectOfType<DownloadManager>();
        }

        public static LuaPatchManager GetLuaPatchManager()
        {
            return UnityEngine.Object.FindObjectOfType<LuaPatchManager>();
        }

        public static UIManager GetUIManager()
        {
            return UIManager.Instance;
        }

        public static VersionManager GetVersionManager()
        {
            return UnityEngine.Object.FindObjectOfType<VersionManager>();
        }

        public static StartUpManager GetStartUpManager()
        {
            return StartUpManager.instance;
        }

        /// <summary>Calls func with the bytes of a reply.</summary>
        public static void OnCallLuaFunc(LuaByteBuffer data, LuaFunction func)
        {
            if (func != null)
            {
                func.Call(data);
            }
        }

        /// <summary>Calls func with the JSON text of a reply.</summary>
        public static void OnJsonCallFunc(string data, LuaFunction func)
        {
            Debug.Log("[LuaHelper.OnJsonCallFunc] " + data);
            if (func != null)
            {
                func.Call(data);
            }
        }
    }
}
