public enum WcBattleRoyal
{
    /// <summary>
    /// The values are implicit from 0 in declaration order. Inserting a member shifts every later
    /// value.
    /// </summary>
    openTreasure,
    closeTreasure,
    getTreasureConfig,
    addItemToInventory,
    getInventory,
    delItemFromInventory,
    drop,
    sendMessage,
    useItem,
    addBlood,
    createGame,
    getRanking,
    waiting,
    getAllItemsConfig,
    /// <summary>
    /// Members that end in a digit, such as getAllItemsConfig1 and heal1, are separate members with
    /// their own values, not aliases.
    /// </summary>
    getAllItemsConfig1,
    attack,
    useProps,
    useVehicle,
    carPosition,
    getCarConfig,
    heal,
    heal1,
    getAirDrop,
    /// <summary>
    /// setUdpServer and leave also appear in WcSki and WcAthletics, but each enum numbers them
    /// independently.
    /// </summary>
    setUdpServer,
    leave,
    createBuff,
    initializeBuff,
    addBuff,
    startAutoAirDrop,
    notifyDead,
    getMapConfig,
    gameOver,
    save,
    mapTimer,
    getLobbyUserAmount,
    useBackpack,
    getBackpackConfig,
    allowJoin,
    getDropItemConfig,
    createDropItem,
    changeTreasureToItem,
    getRoomDeadUsers,
    ready,
    beginTime,
    reward,
    readyMessage,
    pirateDrop,
    isBuffUsed,
    buffConfigList,
    userStatus,
    getBattleConfig
}
