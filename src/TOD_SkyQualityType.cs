public enum TOD_SkyQualityType
{
    /// <summary>
    /// PerVertex is 0 and is the default.
    /// </summary>
    PerVertex,
    PerPixel
}
