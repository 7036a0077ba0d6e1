namespace CustomData.Map
{
    /// <summary>The blocks of one chunk: its corner and each block that is not air.</summary>
    public class ChunkData
    {
        public WorldPos chunkPos;
        public BlockEdit[] blocks;
    }
}
