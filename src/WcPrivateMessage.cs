public enum WcPrivateMessage
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    historyMessage
}
