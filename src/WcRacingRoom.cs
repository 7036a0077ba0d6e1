public enum WcRacingRoom
{
    /// <summary>
    /// The values are implicit from 0 in declaration order. Inserting a member shifts every later
    /// value.
    /// </summary>
    updatePlayerState,
    getBusyList,
    updateAnimation,
    createRoom,
    joinRoom,
    leaveRoom,
    updateStatus,
    kickOutUser,
    switchVehicle,
    notifyCountdown,
    refresh,
    userSwitchVehicle,
    userBeKicked,
    userLeaveRoom,
    userUpdateStatus,
    newUserJoinRoom,
    newHostControlRoom,
    /// <summary>
    /// The lobbyUpdate members form a contiguous run of values, but nothing in the type enforces
    /// the grouping.
    /// </summary>
    lobbyUpdateLock,
    lobbyUpdateCreateRoom,
    lobbyUpdateDestroy,
    lobbyUpdateGameStart,
    lobbyUpdateUserLeave,
    lobbyUpdateNewUserJoin,
    startCountdown,
    startGame,
    readyStartGame,
    exitRoom
}
