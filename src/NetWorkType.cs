/// <summary>The client kinds NetClient can create.</summary>
public enum NetWorkType
{
    AsyncTcp,
    WebSocket,
    IOCPClient
}
