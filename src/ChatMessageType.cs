/// <summary>What a chat message holds: text, a shortcut phrase, or a voice message.</summary>
public enum ChatMessageType
{
    normal,
    shortcut,
    voice
}
