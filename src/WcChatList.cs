public enum WcChatList
{
    /// <summary>
    /// getOnlineChatList is 0 and is the default.
    /// </summary>
    getOnlineChatList,
    online
}
