public enum WcUserLocalMessage
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    sendMessageToLocal
}
