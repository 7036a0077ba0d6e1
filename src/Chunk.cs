using UnityEngine;

/// <summary>
/// A chunk of the world's blocks; chunkSize is the side of one chunk in blocks.
/// </summary>
public class Chunk : MonoBehaviour
{
    public static int chunkSize = EditTerrain.serverChunkSize;
}
