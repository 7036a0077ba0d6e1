public enum WcMessage
{
    /// <summary>
    /// sendACK is 0 and is the default.
    /// </summary>
    sendACK,
    reportBadWordV2,
    getBlockedUserList,
    systemMessage,
    reportBadWord1,
    fromConnectPrivateMsg,
    fromCreatePrivateMsg
}
