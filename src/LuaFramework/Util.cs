/*
 * Helpers for the Lua side and for updates: the platform's path to built-in content, whether the
 * network is LAN or Wi-Fi, a file's md5, and calls into Lua through LuaManager.
 */
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace LuaFramework
{
    public static class Util
    {
        /// <summary>The player needs nothing checked; only the editor checks its generated files.</summary>
        public static bool CheckEnvironment()
        {
            return true;
        }

        /// <summary>The app's built-in content (StreamingAssets), ending with "/".</summary>
        public static string AppContentPath()
        {
            switch (Application.platform)
            {
                // On Android the content sits inside the package, so the path is a jar URL, with
                // dataPath naming the archive and "!/assets/" the folder within it, and it is read
                // as a URL rather than as a plain file.
                case RuntimePlatform.Android:
                    return "jar:file://" + Application.dataPath + "!/assets/";
                case RuntimePlatform.IPhonePlayer:
                    // On iOS StreamingAssets lie under the app's data folder, in Raw.
                    return Application.dataPath + "/Raw/";
                default:
                    return Application.streamingAssetsPath + "/";
            }
        }

        public static bool IsWifi
        {
            get { return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>Lower-case hex md5 of a file.</summary>
        public static string md5file(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            using (MD5 md5 = MD5.Create())
            {
                // ComputeHash reads the stream to its end, and each of md5's 16 bytes becomes two
                // hex digits, so the result is 32 characters.
                byte[] hash = md5.ComputeHash(fs);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>Calls module.func in Lua.</summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaMgr = LuaManager.Instance;
            // With no LuaManager, the call does nothing and returns null, as CallFunction does for
            // a missing function.
            if (luaMgr == null)
            {
                return null;
            }
            return luaMgr.CallFunction(module + "." + func, args);
        }

        public static void DoLuaString(string chunk)
        {
            LuaManager.Instance.DoString(chunk, "Util.DoLuaString");
        }
    }
}
