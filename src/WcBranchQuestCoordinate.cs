public enum WcBranchQuestCoordinate
{
    /// <summary>
    /// getCopyEntryCoordinate is 0 and is the default.
    /// </summary>
    getCopyEntryCoordinate,
    getNpcCoordinateDuplication,
    getNpcCoordinate
}
