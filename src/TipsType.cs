public enum TipsType
{
    /// <summary>
    /// common is 0 and is the default.
    /// </summary>
    common,
    StringTips,
    fps,
    dig,
    downloadApp,
    energy
}
