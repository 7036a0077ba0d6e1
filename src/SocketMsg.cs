/// <summary>
/// This is a value type, so a default SocketMsg has a null callback and a null msgType. Check both
/// before use.
/// </summary>
public struct SocketMsg
{
    public SocketMessageCallback callback;
    public System.Type msgType;
}
