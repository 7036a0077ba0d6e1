public enum WcUserCTFInstance
{
    /// <summary>
    /// newJoinCTFGame is 0 and is the default.
    /// </summary>
    newJoinCTFGame,
    newUserReady,
    waiting,
    startReady,
    readyEnd,
    UpdateUsers,
    newLeaveReadyRoom,
    newReadyTimeOut,
    leaveReadyRoom,
    startLoading,
    newWaitingTimeOut,
    userUpdateServer
}
