using System.IO;
using FenreLin.AssetBundles;
using UnityEngine;

/// <summary>
/// Where the app writes its files, and how it loads its assets: always from Resources, whatever
/// useAssetBundle says.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    /// <summary>The writable data folder, ending with "/".</summary>
    public static string GetResourceWritePath()
    {
        return Application.persistentDataPath + "/";
    }

    public static T Load<T>(string path, bool useAssetBundle = false) where T : Object
    {
        T asset = Resources.Load<T>(path);
        if (asset == null)
        {
            Debug.LogWarning("[ResourceManager.Load] not found: " + path);
        }
        return asset;
    }

    /// <summary>Lower-case hex md5 of a file, or "" when the file is missing.</summary>
    public static string GetMD5HashFromFile(string fileName)
    {
        if (!File.Exists(fileName))
        {
            return "";
        }
        return LuaFramework.Util.md5file(fileName);
    }

    public static bool FindFile(string path)
    {
        return File.Exists(path);
    }

    public static void WriteFile(string path, byte[] data)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllBytes(path, data);
    }

    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>Prepares the asset bundles once the update is over; without them nothing is to do.</summary>
    public static void InitABManger()
    {
        Debug.Log("[ResourceManager.InitABManger] isUseAB=" + ABConst.isUseAB);
    }
}
