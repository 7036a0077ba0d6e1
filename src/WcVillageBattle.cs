public enum WcVillageBattle
{
    /// <summary>
    /// The values are implicit from 0 in declaration order. getPiratesConfig is the default.
    /// </summary>
    getPiratesConfig,
    applyForControlPirates,
    releaseControlPirates,
    notifyDead,
    gameOver,
    declareWar,
    transferToWarSpot,
    warBegin,
    openChest,
    finishChest,
    updateCityWarState,
    warEnd,
    takeBackSpoils,
    reconnectWar,
    villageWarring,
    getCityVBInfo,
    transferToDefend,
    returnFightList,
    changeFightUser,
    broadcastUserHP,
    getFightList,
    quitGame,
    warResultInfo,
    warDetailInfo,
    clientEndWar,
    chestZeroToOne,
    getChestAmount,
    checkSpawnPoint
}
