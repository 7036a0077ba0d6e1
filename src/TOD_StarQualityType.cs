public enum TOD_StarQualityType
{
    /// <summary>
    /// Low is 0 and is the default.
    /// </summary>
    Low,
    Medium,
    High
}
