public enum TOD_MeshQualityType
{
    /// <summary>
    /// Low is 0 and is the default.
    /// </summary>
    Low,
    Medium,
    High
}
