/// <summary>How a new client download starts: fresh, again from the start, or resumed.</summary>
public enum DownloadNewResState
{
    Normal,
    ReDownload,
    BreakPoint
}
