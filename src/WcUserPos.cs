public enum WcUserPos
{
    /// <summary>
    /// The values are implicit from 0. move1 is 3 here, which has no tie to the number in
    /// UdpMsgType.WcUserPos_move1.
    /// </summary>
    user_join,
    join1,
    leave,
    move1,
    resetUserPos,
    enterRoom,
    forceReload,
    allocate,
    getPos,
    getHistoryPos,
    getHistoryPos1,
    getCurrentRoomUsersPos,
    getUserPosByName,
    resetUserToSky,
    battleRoyalTime,
    getPosForTransfer,
    joinRoom
}
