/// <summary>The channel of a conversation.</summary>
public enum ChatChannelType
{
    None,
    localChat,
    privateChat,
    TeamChat
}
