public enum WcUserFpsStatistical
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    uploadUserFps
}
