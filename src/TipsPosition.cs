public enum TipsPosition
{
    /// <summary>
    /// top is 0 and is the default.
    /// </summary>
    top,
    bottom,
    right,
    left
}
