/*
 * Steps numbered 0 to 3, plus VersionInfo, whose static fields hold one shared build type, number,
 * platform and app name rather than per-instance data.
 */
namespace VersionData
{
    public enum Step
    {
        CheckNetwork,
        DownloadConfig,
        CheckingFiles,
        DownLoadFiles,
    }

    public struct VersionInfo
    {
        public static FenreLin.ClientType type;
        public static float number;
        public static FenreLin.Platform platform;
        public static string appName;
    }
}
