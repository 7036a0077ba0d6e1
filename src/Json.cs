/*
 * Turns objects into JSON text and back, and reads or writes that text as files. Every call builds
 * its options through Settings, so the null and default switches work the same way in both
 * directions. ReadJsonFile and WriteJson only add the file checks around DeserializeJson and
 * SerializerJson.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// JSON helpers over Newtonsoft.Json. A text that can't be read gives default(T) and a log line,
/// never an exception.
/// </summary>
public static class Json
{
    /// <summary>
    /// A new settings object is built on each call. ignoreNull leaves out null members when writing
    /// and skips null values when reading, and ignoreDefault does the same for members equal to
    /// their type's default (0, false, null).
    /// </summary>
    static JsonSerializerSettings Settings(bool ignoreNull, bool ignoreDefault)
    {
        return new JsonSerializerSettings
        {
            NullValueHandling = ignoreNull ? NullValueHandling.Ignore : NullValueHandling.Include,
            DefaultValueHandling = ignoreDefault ? DefaultValueHandling.Ignore : DefaultValueHandling.Include,
        };
    }

    public static T DeserializeJson<T>(this string json, bool ignoreNull = false, bool ignoreDefault = false)
    {
        // A null or "" text returns default(T) with no log line.
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }
        try
        {
            return JsonConvert.DeserializeObject<T>(json, Settings(ignoreNull, ignoreDefault));
        }
        catch (Exception e)
        {
            Debug.LogWarning("[Json.DeserializeJson] " + typeof(T).Name + ": " + e.Message);
            return default(T);
        }
    }

    public static string SerializerJson<T>(T obj, bool indented = false, bool ignoreNull = false, bool ignoreDefault = false)
    {
        return JsonConvert.SerializeObject(obj, indented ? Formatting.Indented : Formatting.None, Settings(ignoreNull, ignoreDefault));
    }

    public static T ReadJsonFile<T>(string path, bool ignoreNull = false)
    {
        // A missing file returns default(T) with no log line. ignoreDefault is not passed on here,
        // so it stays false.
        if (!File.Exists(path))
        {
            return default(T);
        }
        return DeserializeJson<T>(File.ReadAllText(path), ignoreNull);
    }

    public static void WriteJson<T>(T obj, string path, bool indented, bool ignoreNull, bool ignoreDefault)
    {
        // For a bare name such as "a.json" the directory is "", so nothing is created and the file
        // is written relative to the working directory. CreateDirectory does nothing if the folder
        // already exists.
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir))
        {
            Directory.CreateDirectory(dir);
        }
        File.WriteAllText(path, SerializerJson(obj, indented, ignoreNull, ignoreDefault));
    }
}
