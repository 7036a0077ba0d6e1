public enum TOD_CloudQualityType
{
    /// <summary>
    /// Low is 0 and is the default.
    /// </summary>
    Low,
    Medium,
    High
}
