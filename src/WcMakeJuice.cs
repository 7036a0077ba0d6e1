public enum WcMakeJuice
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    make1
}
