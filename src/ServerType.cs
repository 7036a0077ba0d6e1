public enum ServerType
{
    /// <summary>
    /// The values are implicit from 0. SocketServer is the default.
    /// </summary>
    SocketServer,
    HttpServer,
    ResourceServer,
    VideoServer
}
