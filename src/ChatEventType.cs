/// <summary>The chat's events.</summary>
public static class ChatEventType
{
    public const string CLEAR_ALL = "CLEAR_ALL";
    public const string EXIT_VIEW = "EXIT_VIEW";
    /// <summary>A voice message starts playing; the data is its client_id.</summary>
    public const string PLAY_VOICE = "PLAY_VOICE";
}
