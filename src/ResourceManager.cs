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

    /// <summary>
    /// Unloads the scene of that asset path ("NewStoryBoard/NewStoryBoard"): its objects, which
    /// hang under one root named after the scene, go.
    /// </summary>
    public static void UnloadSceneAsset(string path, bool unloadAllLoadedObjects)
    {
        GameObject root = GameObject.Find(System.IO.Path.GetFileName(path));
        if (root != null)
        {
            Object.Destroy(root);
        }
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

    /// <summary>
    /// A sound of the downloaded resources (stored as downloaded, so there is nothing to decrypt), or
    /// null when the file is missing. A 16-bit WAV is decoded; an MP3 is a blank clip of its length.
    /// </summary>
    public static AudioClip ReadAudioClip(string fileName, bool needDecrypt = true)
    {
        string path = GetResourceWritePath() + fileName;
        if (!File.Exists(path))
        {
            Debug.LogWarning("[ResourceManager.ReadAudioClip] not found: " + path);
            return null;
        }
        byte[] data = File.ReadAllBytes(path);
        string name = Path.GetFileNameWithoutExtension(fileName);
        if (data.Length > 44 && System.Text.Encoding.ASCII.GetString(data, 0, 4) == "RIFF")
        {
            int channels = System.BitConverter.ToInt16(data, 22);
            int frequency = System.BitConverter.ToInt32(data, 24);
            int count = System.BitConverter.ToInt32(data, 40) / 2;
            float[] samples = new float[count];
            for (int i = 0; i < count; i++)
            {
                samples[i] = System.BitConverter.ToInt16(data, 44 + i * 2) / 32768f;
            }
            AudioClip wav = AudioClip.Create(name, count / channels, channels, frequency, false);
            wav.SetData(samples, 0);
            return wav;
        }
        // MP3: the first frame's header (after an ID3v2 tag) gives the bit rate and the sample rate.
        int start = data.Length > 10 && data[0] == 'I' && data[1] == 'D' && data[2] == '3'
            ? 10 + ((data[6] & 0x7f) << 21 | (data[7] & 0x7f) << 14 | (data[8] & 0x7f) << 7 | (data[9] & 0x7f)) : 0;
        int seconds100 = 0, rate = 44100;
        if (start + 4 <= data.Length && data[start] == 0xff && (data[start + 1] & 0xe0) == 0xe0)
        {
            int version = (data[start + 1] >> 3) & 3;
            bool mpeg1 = version == 3;
            int[] kbps = mpeg1 ? new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 }
                : new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 };
            int bitrate = kbps[data[start + 2] >> 4];
            rate = new[] { 44100, 48000, 32000, 44100 }[(data[start + 2] >> 2) & 3] / (mpeg1 ? 1 : version == 2 ? 2 : 4);
            if (bitrate > 0)
            {
                seconds100 = (data.Length - start) * 8 / (bitrate * 10);
            }
        }
        return AudioClip.Create(name, (int)((long)seconds100 * rate / 100), 1, rate, false);
    }

    /// <summary>Saves a clip as a 16-bit WAV file named name under the folder path.</summary>
    public static bool SaveAudiosource(AudioClip clip, string name, string path)
    {
        if (clip == null)
        {
            return false;
        }
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        using (var writer = new BinaryWriter(new MemoryStream()))
        {
            writer.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + samples.Length * 2);
            writer.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)clip.channels);
            writer.Write(clip.frequency);
            writer.Write(clip.frequency * clip.channels * 2);
            writer.Write((short)(clip.channels * 2));
            writer.Write((short)16);
            writer.Write(System.Text.Encoding.ASCII.GetBytes("data"));
            writer.Write(samples.Length * 2);
            foreach (float sample in samples)
            {
                writer.Write((short)(Mathf.Clamp(sample, -1f, 1f) * 32767));
            }
            WriteFile(Path.Combine(path, name), ((MemoryStream)writer.BaseStream).ToArray());
        }
        return true;
    }

    /// <summary>Prepares the asset bundles once the update is over; without them nothing is to do.</summary>
    public static void InitABManger()
    {
        Debug.Log("[ResourceManager.InitABManger] isUseAB=" + ABConst.isUseAB);
    }
}
