public enum TOD_ColorOutputType
{
    /// <summary>
    /// Raw is 0 and is the default.
    /// </summary>
    Raw,
    Dithered
}
