public enum WcBuildingUpgrade
{
    /// <summary>
    /// The values are implicit from 0. getUpgradeableBuildings is the default.
    /// </summary>
    getUpgradeableBuildings,
    getBuildingProgress,
    upgrade,
    inside,
    finished,
    getUpgradeProgress,
    startUpgrade,
    completedUpgrade,
    checkUpgreadeProcess
}
