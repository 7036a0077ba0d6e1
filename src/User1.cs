public enum User1
{
    /// <summary>
    /// getBaseKeys is 0 and is the default.
    /// </summary>
    getBaseKeys,
    LoginAsGuest
}
