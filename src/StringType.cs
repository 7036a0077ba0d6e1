public enum StringType
{
    /// <summary>
    /// normal is 0 and is the default.
    /// </summary>
    normal,
    positive,
    warning,
    error
}
