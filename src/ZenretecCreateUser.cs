public enum ZenretecCreateUser
{
    /// <summary>
    /// login is 0 and is the default.
    /// </summary>
    login,
    antiAddiction,
    coinsHandle
}
