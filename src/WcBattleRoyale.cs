public enum WcBattleRoyale
{
    /// <summary>
    /// This is distinct from WcBattleRoyal despite the similar name. getPiratesConfig is 0 here and
    /// in WcVillageBattle, but the two are different types.
    /// </summary>
    getPiratesConfig,
    applyForControlPirates,
    releaseControlPirates,
    isAbleToJoinTeamMode,
    joinQueue,
    queue,
    quitQueue,
    allocateRoomId,
    createGame,
    createGameByTeacher,
    updateRobotCtl,
    getRobotConfig,
    addRobots,
    getPirateInfo
}
