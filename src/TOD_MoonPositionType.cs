public enum TOD_MoonPositionType
{
    /// <summary>
    /// OppositeToSun is 0 and is the default.
    /// </summary>
    OppositeToSun,
    Realistic
}
