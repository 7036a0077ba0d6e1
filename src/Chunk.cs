using CustomData.Map;
using UnityEngine;

/// <summary>A chunk of the world's terrain: a cube of chunkSize blocks on each side, whose corner is pos.</summary>
public class Chunk : MonoBehaviour
{
    public static int chunkSize = EditTerrain.serverChunkSize;

    public WorldPos pos;

    /// <summary>How many ore blocks the chunk holds (the ore map counts them).</summary>
    public long oreCount;
}
