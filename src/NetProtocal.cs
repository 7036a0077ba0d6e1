/// <summary>How SocketManager reaches the game server.</summary>
public enum NetProtocal
{
    TCP,
    WebSocket
}
