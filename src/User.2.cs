public enum User
{
    /// <summary>
    /// login is 0 and is the default.
    /// </summary>
    login,
    offline,
    error,
    connect
}
