public enum TOD_FogType
{
    /// <summary>
    /// None is 0, so an unset fog type reads as None.
    /// </summary>
    None,
    Color,
    Directional
}
