public enum WcZoneChunk
{
    /// <summary>
    /// getNetMapData is 0 and is the default.
    /// </summary>
    getNetMapData,
    updateBlocks
}
