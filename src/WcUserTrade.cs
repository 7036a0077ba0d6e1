public enum WcUserTrade
{
    /// <summary>
    /// sell is 0 and is the default.
    /// </summary>
    sell,
    buy
}
