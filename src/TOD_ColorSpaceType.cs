public enum TOD_ColorSpaceType
{
    /// <summary>
    /// Auto is 0 and is the default.
    /// </summary>
    Auto,
    Linear,
    Gamma
}
