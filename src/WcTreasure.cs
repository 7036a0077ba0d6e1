public enum WcTreasure
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    openTreasure
}
