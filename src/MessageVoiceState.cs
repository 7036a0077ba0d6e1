/// <summary>The upload or download state of a voice message.</summary>
public enum MessageVoiceState
{
    Null,
    Uploading,
    Dowdload,
    Error,
    Ok,
    Reload,
    Loading
}
