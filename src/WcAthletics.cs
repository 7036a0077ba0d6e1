public enum WcAthletics
{
    /// <summary>
    /// The values are implicit from 0. joinQueue is the default.
    /// </summary>
    joinQueue,
    quitQueue,
    createGame,
    getRanking,
    leave,
    allocateRoomId,
    queue,
    startTime,
    setUdpServer,
    checkGameStatus,
    notifyStatus,
    getActiveRankList
}
