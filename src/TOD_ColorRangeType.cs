public enum TOD_ColorRangeType
{
    /// <summary>
    /// Auto is 0 and is the default.
    /// </summary>
    Auto,
    HDR,
    LDR
}
