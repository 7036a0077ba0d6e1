public enum WcreateTreasureBox
{
    /// <summary>
    /// AvailableTreasureBoxPos is 0 and is the default.
    /// </summary>
    AvailableTreasureBoxPos,
    getTreasureBoxItems,
    existsUserInChunks,
    destroyTreasureBox
}
