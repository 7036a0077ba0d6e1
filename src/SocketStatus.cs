public enum SocketStatus
{
    /// <summary>
    /// Disconnected is 0, so a fresh SocketStatus field starts out disconnected.
    /// </summary>
    Disconnected,
    Connecting,
    Connected,
    ConnectFail,
    ConnectError
}
