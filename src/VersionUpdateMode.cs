public enum VersionUpdateMode
{
    /// <summary>
    /// Normal is -1, so default(VersionUpdateMode) is NoUpdate. Values 0 and 2 match the same names
    /// in ResUpdateMode.
    /// </summary>
    Normal = -1,
    NoUpdate = 0,
    NoMustUpdate = 1,
    MustUpdate = 2
}
