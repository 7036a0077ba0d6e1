public enum StartUpLogic
{
    /// <summary>
    /// The values are implicit from 0 in the listed order. ExtractResource is the default.
    /// </summary>
    ExtractResource,
    CheckServers,
    CheckVersion,
    PromptUpdate,
    CheckNetwork,
    DownloadConfig,
    CheckingFiles,
    DownloadFiles,
    DownloadApp,
    Login
}
