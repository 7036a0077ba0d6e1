public enum WcNpcCapture
{
    /// <summary>
    /// pirateCapture1 is 0 and is the default.
    /// </summary>
    pirateCapture1,
    export,
    getReward
}
