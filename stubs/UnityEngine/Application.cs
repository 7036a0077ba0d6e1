// Engine stand-in: Application, Debug, PlayerPrefs (kept in a JSON file under persistentDataPath),
// Screen, SystemInfo and the other static services. The host sets the paths and the platform.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxEditor = 16
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string dataPathValue = Directory.GetCurrentDirectory();
        static string persistentPathValue = Path.Combine(Path.GetTempPath(), "unity-persistent");

        /// <summary>Unity's Assets folder: the host points it at src/.</summary>
        public static string dataPath
        {
            get { return dataPathValue; }
            // Settable here, unlike Unity; trailing slashes and backslashes are trimmed so
            // streamingAssetsPath gets a single separator.
            set { dataPathValue = value.TrimEnd('/', '\\'); }
        }
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistentPathValue); return persistentPathValue; }
            // Settable here, unlike Unity; setting it drops the cached PlayerPrefs so the next
            // read loads PlayerPrefs.json from the new folder.
            set { persistentPathValue = value.TrimEnd('/', '\\'); PlayerPrefs.Reload(); }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        /// <summary>
        /// Unity reports the real platform; here the host sets it, and isEditor and
        /// isMobilePlatform follow from it.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static event Action<string, string, LogType> logMessageReceived;
        public static event Action<string, string, LogType> logMessageReceivedThreaded;
        /// <summary>
        /// Unity raises logMessageReceived on the main thread with a stack trace; here both events
        /// run on the logging thread with an empty stack.
        /// </summary>
        internal static void Log(string text, string stack, LogType type)
        {
            logMessageReceived?.Invoke(text, stack, type);
            logMessageReceivedThreaded?.Invoke(text, stack, type);
        }

        public static void Quit()
        {
            PlayerLoop.quitRequested = true;
        }
        /// <summary>
        /// Unity opens the URL; this stub only logs it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static readonly object gate = new object();

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            lock (gate)
            {
                var writer = type == LogType.Log ? Console.Out : Console.Error;
                writer.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
                writer.Flush();
            }
            Application.Log(text, "", type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
                        : new Dictionary<string, object>();
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            // Each change is written to the file at once; Unity writes to disk only on Save or
            // when the application quits.
            lock (typeof(PlayerPrefs)) { Values[key] = value; Save(); }
        }

        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key)
        {
            lock (typeof(PlayerPrefs)) { if (Values.Remove(key)) Save(); }
        }
        public static void Save()
        {
            lock (typeof(PlayerPrefs)) { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum ScreenOrientation { LandscapeLeft }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
        /// <summary>
        /// Takes effect at once, unlike Unity, which switches at the end of the frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum DeviceType { Desktop }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in Player"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 8192; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static UnityEngine.Rendering.GraphicsDeviceType graphicsDeviceType { get { return UnityEngine.Rendering.GraphicsDeviceType.Null; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int processorFrequency { get { return 2000; } }
        public static string processorType { get { return "CPU"; } }
        public static int maxTextureSize { get { return 8192; } }
    }
}

namespace UnityEngine.Rendering
{
    /// <summary>Null: no renderer, as in a player started without graphics.</summary>
    public enum GraphicsDeviceType { Null = 4 }
}
