public enum WcSendParentsMessage
{
    /// <summary>
    /// sendParents is 0 and is the default.
    /// </summary>
    sendParents,
    shareNews,
    shareNews1,
    shareImage,
    ACK
}
