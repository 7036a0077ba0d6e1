public enum TOD_StarsPositionType
{
    /// <summary>
    /// Static is 0 and is the default.
    /// </summary>
    Static,
    Rotating
}
