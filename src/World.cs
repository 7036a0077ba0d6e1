using System.Collections.Generic;
using CustomData.Map;
using UnityEngine;

/// <summary>
/// The world's terrain of blocks, in chunks of a given size: chunk positions, the blocks of a
/// chunk from the server's data, and the blocks loaded so far by world position.
/// </summary>
public static class World
{
    private static readonly Dictionary<WorldPos, Block> blocks = new Dictionary<WorldPos, Block>();

    /// <summary>The Resources folder of the world's models.</summary>
    public static string modelPath = "Models/";

    /// <summary>The corner of the size-wide chunk that holds pos: (17, -1, 3) with size 16 gives (16, -16, 0).</summary>
    public static WorldPos GetChunkWorldPos(WorldPos pos, int size)
    {
        return new WorldPos(Mathf.FloorToInt(pos.x / (float)size) * size, Mathf.FloorToInt(pos.y / (float)size) * size, Mathf.FloorToInt(pos.z / (float)size) * size);
    }

    /// <summary>
    /// The blocks of the chunk at chunkPos from the server's data: one value per block, indexed
    /// x*size*size + y*size + z as the edits pack them; 0 is air and gives no block.
    /// </summary>
    public static ChunkData[] GetEditBlocks(WorldPos chunkPos, int size, int[] values)
    {
        var edits = new List<BlockEdit>();
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] != 0)
            {
                edits.Add(new BlockEdit { x = chunkPos.x + i / (size * size), y = chunkPos.y + i % (size * size) / size, z = chunkPos.z + i % size, value = values[i] });
            }
        }
        return new[] { new ChunkData { chunkPos = chunkPos, blocks = edits.ToArray() } };
    }

    /// <summary>The chunk in the scene that holds the block at x, y, z, or null.</summary>
    public static Chunk GetChunk(int x, int y, int z)
    {
        WorldPos corner = GetChunkWorldPos(new WorldPos(x, y, z), Chunk.chunkSize);
        foreach (Chunk chunk in Object.FindObjectsOfType<Chunk>())
        {
            if (chunk.pos.Equals(corner))
            {
                return chunk;
            }
        }
        return null;
    }

    /// <summary>The loaded block at a world position, or null.</summary>
    public static Block GetBlock(Vector3 pos)
    {
        Block block;
        blocks.TryGetValue(new WorldPos(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z)), out block);
        return block;
    }

    /// <summary>
    /// Whether something at pos would fall: above the world's floor (y 0) with no solid block
    /// under it (liquid counts as solid when liquidIsGround).
    /// </summary>
    public static bool ComeDown(Vector3 pos, bool liquidIsGround)
    {
        if (pos.y <= 0f)
        {
            return false;
        }
        Block below = GetBlock(pos - new Vector3(0f, 0.5f, 0f));
        return below == null || (below.Liquid && !liquidIsGround);
    }

    /// <summary>
    /// The height of the ground at x, z: one above the highest loaded solid block of that column,
    /// 0 (the world's floor) where none is loaded.
    /// </summary>
    public static int GetDirtHeight(int x, int z, int chunkSize)
    {
        int top = 0;
        foreach (KeyValuePair<WorldPos, Block> block in blocks)
        {
            if (block.Key.x == x && block.Key.z == z && !block.Value.Liquid && block.Key.y + 1 > top)
            {
                top = block.Key.y + 1;
            }
        }
        return top;
    }
}
