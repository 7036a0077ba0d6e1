using UnityEngine;

/// <summary>A chunk of the world's terrain: a cube of chunkSize blocks on each side.</summary>
public class Chunk : MonoBehaviour
{
    public static int chunkSize = EditTerrain.serverChunkSize;
}
