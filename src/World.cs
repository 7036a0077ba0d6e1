using System.Collections.Generic;
using System.Linq;
using BlockSpace;
using CustomData.Map;
using SocktProtocol.WcWorldChunk;
using UnityEngine;

/// <summary>
/// The world's terrain of blocks, in chunks of a given size: chunk positions, the chunks made
/// (objects under the world's root) whose blocks the server sends (WcWorldChunk.getNetMapDataV2),
/// and the blocks loaded so far by world position. A block value's base (BlockBase) is its value
/// modulo 100, its mixture (the ore) the hundreds. The ore map (OREManager, where the scene holds
/// one) is told of each chunk whose blocks come, of each block set and of each such chunk dropped.
/// </summary>
public static class World
{
    private static readonly Dictionary<WorldPos, Block> blocks = new Dictionary<WorldPos, Block>();
    private static readonly Dictionary<WorldPos, Chunk> chunks = new Dictionary<WorldPos, Chunk>();
    private static Transform root;

    /// <summary>Chunks are made under parent from now on; the server's map data fills them.</summary>
    public static void Initialize(Transform parent)
    {
        root = parent;
        if (SocketManager.HasInstance)
        {
            SocketManager.Instance.RegisterMsgCallBack(WcWorldChunk.getNetMapDataV2, ReceiveMapData);
        }
    }

    /// <summary>Makes the chunk at pos (a chunk's corner), when it isn't there, and asks the server for its blocks.</summary>
    public static void SetChunk(WorldPos pos)
    {
        Chunk chunk;
        if (chunks.TryGetValue(pos, out chunk) && chunk != null)
        {
            return;
        }
        var go = new GameObject("Chunk" + pos);
        if (root != null)
        {
            go.transform.SetParent(root);
        }
        go.transform.position = new Vector3(pos.x, pos.y, pos.z);
        chunk = go.AddComponent<Chunk>();
        chunk.pos = pos;
        chunks[pos] = chunk;
        if (SocketManager.HasInstance)
        {
            SocketManager.Instance.SendNetworkMessage(new RequestMapData(new[] { pos }, new[] { "" }, pos));
        }
    }

    /// <summary>The chunk that holds the block at x, y, z, or null when it isn't made.</summary>
    public static Chunk GetChunk(int x, int y, int z)
    {
        Chunk chunk;
        chunks.TryGetValue(GetChunkWorldPos(new WorldPos(x, y, z), Chunk.chunkSize), out chunk);
        return chunk;
    }

    /// <summary>Keeps the chunks within radius chunks of pos (across; the ground's and the one above it), makes those missing, destroys the others.</summary>
    public static void SetChunksAround(Vector3 pos, int radius)
    {
        int size = Chunk.chunkSize;
        WorldPos center = GetChunkWorldPos(new WorldPos(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.y), Mathf.FloorToInt(pos.z)), size);
        var keep = new WorldPosSort<WorldPos>(center, p => p, true);
        for (int x = -radius; x <= radius; x++)
        {
            for (int z = -radius; z <= radius; z++)
            {
                for (int y = -1; y <= 0; y++)
                {
                    keep.Add(new WorldPos(center.x + x * size, center.y + y * size, center.z + z * size));
                }
            }
        }
        foreach (WorldPos old in new List<WorldPos>(chunks.Keys))
        {
            if (!keep.DataList.Contains(old))
            {
                DestroyChunk(old);
            }
        }
        foreach (WorldPos p in keep.DataList)
        {
            SetChunk(p);
        }
    }

    /// <summary>A chunk's solid blocks are its ground: a box collider (layer Chunk) over them.</summary>
    private static void SetGround(Chunk chunk)
    {
        int size = EditTerrain.serverChunkSize;
        Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
        foreach (KeyValuePair<WorldPos, Block> block in blocks)
        {
            WorldPos p = block.Key;
            if (!block.Value.Liquid && p.x >= chunk.pos.x && p.x < chunk.pos.x + size && p.y >= chunk.pos.y && p.y < chunk.pos.y + size && p.z >= chunk.pos.z && p.z < chunk.pos.z + size)
            {
                min = Vector3.Min(min, new Vector3(p.x, p.y, p.z));
                max = Vector3.Max(max, new Vector3(p.x + 1, p.y + 1, p.z + 1));
            }
        }
        BoxCollider ground = chunk.GetComponent<BoxCollider>();
        if (min.x > max.x)
        {
            if (ground != null)
            {
                Object.Destroy(ground);
            }
            return;
        }
        if (ground == null)
        {
            ground = chunk.gameObject.AddComponent<BoxCollider>();
            chunk.gameObject.layer = LayerMask.NameToLayer("Chunk");
        }
        ground.center = (min + max) / 2f - chunk.transform.position;
        ground.size = max - min;
    }

    public static void DestroyChunk(WorldPos pos)
    {
        Chunk chunk;
        if (!chunks.TryGetValue(pos, out chunk))
        {
            return;
        }
        chunks.Remove(pos);
        // The ore map lets go of the chunks it was told of (those whose blocks came).
        if (chunk != null && chunk.GetComponent<OreMapItem>() != null && OREManager.hasInstance)
        {
            OREManager.Instance.OnChunkDestroy(chunk, pos);
        }
        int size = Chunk.chunkSize;
        foreach (WorldPos p in new List<WorldPos>(blocks.Keys))
        {
            if (p.x >= pos.x && p.x < pos.x + size && p.y >= pos.y && p.y < pos.y + size && p.z >= pos.z && p.z < pos.z + size)
            {
                blocks.Remove(p);
            }
        }
        if (chunk != null)
        {
            Object.Destroy(chunk.gameObject);
        }
    }

    public static void DestroyAll()
    {
        foreach (WorldPos pos in new List<WorldPos>(chunks.Keys))
        {
            DestroyChunk(pos);
        }
        blocks.Clear();
    }

    /// <summary>Sets the blocks of the edits (value 0 takes the block away) in the chunks that are made.</summary>
    public static void SetBlocks(BlockEdit[] edits)
    {
        foreach (BlockEdit edit in edits)
        {
            var pos = new WorldPos(edit.x, edit.y, edit.z);
            if (edit.value == 0)
            {
                blocks.Remove(pos);
            }
            else if (GetChunk(edit.x, edit.y, edit.z) != null)
            {
                blocks[pos] = new Block { blockPos = pos, blockBase = (BlockBase)(edit.value % 100), mixture = Block.GetBlockMixture(edit.value) };
                if (OREManager.hasInstance)
                {
                    OREManager.Instance.UpdateOreOnMinimap(blocks[pos]);
                }
            }
        }
    }

    /// <summary>The server's blocks of the chunks asked for: each chunk's blocks are all of them, so the old ones go first.</summary>
    private static bool ReceiveMapData(MsgObject msg)
    {
        NetMapData map = msg.ReadObject<NetMapData>();
        if (map == null || map.data == null)
        {
            return true;
        }
        foreach (MapData data in map.data)
        {
            WorldPos pos = data.GetChunkPos();
            Chunk chunk;
            if (!chunks.TryGetValue(pos, out chunk) || chunk == null)
            {
                continue;
            }
            int size = EditTerrain.serverChunkSize;
            foreach (WorldPos p in new List<WorldPos>(blocks.Keys))
            {
                if (p.x >= pos.x && p.x < pos.x + size && p.y >= pos.y && p.y < pos.y + size && p.z >= pos.z && p.z < pos.z + size)
                {
                    blocks.Remove(p);
                }
            }
            ChunkData[] updates = data.GetUpdateDatas(size);
            chunk.oreCount = updates == null ? 0 : updates.Sum(update => update.blocks.Count(block => Block.GetBlockMixture(block.value) >= BlockMixture.Sand));
            if (OREManager.hasInstance)
            {
                OREManager.Instance.OnChunkCreate(chunk, pos);
            }
            int count = 0;
            if (updates != null)
            {
                foreach (ChunkData update in updates)
                {
                    SetBlocks(update.blocks);
                    count += update.blocks.Length;
                }
            }
            SetGround(chunk);
            if (OREManager.hasInstance)
            {
                OREManager.Instance.OnChunkCreateFinish(chunk, pos);
            }
            Debug.Log("[World] chunk " + pos + ": " + count + " blocks");
            if (data.models != null && ModelManager.main != null)
            {
                foreach (ModelData model in data.models)
                {
                    ModelManager.main.AddModel(model);
                }
            }
        }
        return true;
    }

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
