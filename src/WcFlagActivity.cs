public enum WcFlagActivity
{
    /// <summary>
    /// The values are implicit from 0. updateFlag2 is the default. The digit suffixes are part of
    /// the member names.
    /// </summary>
    updateFlag2,
    timeOver,
    updateFlagScore2,
    getRanking,
    getReward,
    getFlagPropsRoleConfig,
    loseFlag2,
    getFlag3,
    playerDeadStatus,
    gameOver,
    attack,
    addBlood,
    notifyFlagGameUsers2,
    getFightingData,
    lossHP,
    broadcastAnsweringStatus
}
