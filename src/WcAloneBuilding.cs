public enum WcAloneBuilding
{
    /// <summary>
    /// getBuildingProgress is 0 and is the default.
    /// </summary>
    getBuildingProgress,
    donate,
    getCurrentLevel
}
