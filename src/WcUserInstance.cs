public enum WcUserInstance
{
    /// <summary>
    /// The values are implicit from 0. readyTimeOut1 and leaveRoom1 are separate members, not
    /// aliases.
    /// </summary>
    getInstanceConfig,
    newCreateRoom,
    createRoom,
    update,
    startGame,
    leaveRoom,
    join,
    userInRoom,
    userChooseItem,
    loadingGameEnd,
    CTFGameStart,
    leaveGame,
    leaveSoloGame,
    createBuff,
    waiting,
    startReady,
    userReady,
    UpdateUsers,
    readyTimeOut,
    readyTimeOut1,
    leaveRoom1,
    leaveReadyRoom,
    applyCommand,
    getApplyCommand,
    sendMessageToGameId,
    getSupplyConfig,
    supplyCreate
}
