public enum WcSki
{
    /// <summary>
    /// allowJoin is 0 and is the default.
    /// </summary>
    allowJoin,
    getConfig,
    joinQueue,
    queue,
    newRoomCreated,
    allocateRoomId,
    startTime,
    createGame,
    quitQueue,
    leave,
    getRanking,
    setUdpServer
}
