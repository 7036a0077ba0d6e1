using UnityEngine;

/// <summary>A chunk of the world's terrain: a cube of chunkSize blocks on each side.</summary>
public class Chunk : MonoBehaviour
{
    public static int chunkSize = EditTerrain.serverChunkSize;

    /// <summary>The chunk's corner in the world, and how many ore blocks it holds.</summary>
    public CustomData.Map.WorldPos pos;
    public long oreCount;
}
