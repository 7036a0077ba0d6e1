public enum WcWorldChunk
{
    /// <summary>
    /// updateBlocks1 is 0. It is a different type from WcZoneChunk.updateBlocks.
    /// </summary>
    updateBlocks1,
    getNetMapDataV2,
    getUsersInChunks1,
    GenerateTreasureBox,
    TreasureBoxList,
    updateBlocksSelf
}
