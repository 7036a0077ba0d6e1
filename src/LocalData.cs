/*
 * Keeps values in PlayerPrefs with both the key and the value passed through
 * ResourcesEncryption.AES_Encrypt, and reads them back by encrypting the key again and decrypting
 * the stored text. Numeric savers turn values into strings and Save<T> turns them into JSON, all
 * ending in SaveString. The readers mirror this: ReadString falls back to a caller-supplied value,
 * the numeric readers parse its result, and Read<T> deserialises JSON.
 */
using UnityEngine;
// 本地存储读取

public class LocalData
{
    #region 保存

    public static void SaveString(string key, string value)
    {
        // Lookups in ReadString and DeleteData encrypt the key again and search for that result,
        // so an entry is found only if encrypting the key gives the same text as when it was
        // saved.
        PlayerPrefs.SetString(ResourcesEncryption.AES_Encrypt(key), ResourcesEncryption.AES_Encrypt(value));
    }

    public static void SaveInt(string key, int value)
    {
        SaveString(key, value.ToString());
    }

    public static void SaveFloat(string key, float value)
    {
        SaveString(key, value.ToString());
    }

    public static void SaveDouble(string key, double value)
    {
        SaveString(key, value.ToString());
    }

    public static void Save<T>(string key, T value)
    {
        // A null value writes nothing, so any entry already stored under the key stays.
        if (value == null)
        {
            return;
        }
        SaveString(key, Json.SerializerJson<T>(value, false, false, false));
    }

    #endregion

    #region 获取

    public static string ReadString(string key, string failure = "")
    {
        var str = PlayerPrefs.GetString(ResourcesEncryption.AES_Encrypt(key), "");
        // GetString returns "" for an absent key, so decryption is skipped and the fallback is
        // returned.
        if (str == "") return failure;
        var decryptStr = ResourcesEncryption.AES_Decrypt(str);
        return string.IsNullOrEmpty(decryptStr) ? failure : decryptStr; ;
    }

    public static int ReadInt(string key, int failure = 0)
    {
        // With nothing stored, the fallback goes through text and back, e.g. ReadInt("x", 5) gets
        // "5" and returns 5.
        return int.Parse(ReadString(key, failure.ToString()));
    }

    public static float ReadFloat(string key, float failure = 0)
    {
        return float.Parse(ReadString(key, failure.ToString()));
    }

    public static double ReadDouble(string key, double failure = 0)
    {
        return double.Parse(ReadString(key, failure.ToString()));
    }

    public static T Read<T>(string key, T failure = default(T))
    {
        var str = ReadString(key, "");

        // An empty string means absent or not decryptable, so the fallback is returned instead of
        // deserialising.
        if (str == "")
        {
            return failure;
        }
        return Json.DeserializeJson<T>(str, false, false);
    }

    /// <summary>
    /// 删除对应数据
    /// </summary>
    /// <param name="key">key</param>
    /// <returns></returns>
    public static bool DeleteData(string key)
    {
        key = ResourcesEncryption.AES_Encrypt(key);
        if (PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.DeleteKey(key);
            return true;
        }
        return false;
    }
    #endregion
}
