public enum WcreateGuider
{
    /// <summary>
    /// getProgress is 0 and is the default.
    /// </summary>
    getProgress,
    updateProgress,
    updateGuiderPos
}
