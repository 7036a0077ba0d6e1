public enum ResUpdateMode
{
    /// <summary>
    /// Normal is -1, so default(ResUpdateMode) is NoUpdate (0), not Normal. Value 1 is unused here,
    /// unlike VersionUpdateMode.
    /// </summary>
    Normal = -1,
    NoUpdate = 0,
    MustUpdate = 2
}
