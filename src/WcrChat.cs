public enum WcrChat
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    getList
}
