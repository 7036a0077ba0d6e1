public enum WcFarm
{
    /// <summary>
    /// getSlotsInfo is 0 and is the default.
    /// </summary>
    getSlotsInfo,
    getMyMiniFarm,
    harvest,
    plant,
    destroy,
    checkFarmStatus,
    canHarvest
}
