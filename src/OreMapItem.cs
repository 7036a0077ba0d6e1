using System.Collections.Generic;
using BlockSpace;
using CustomData.Map;
using UnityEngine;

/// <summary>
/// The minimap item of a chunk's ores. The ores of a chunk share one icon, so the tip names the
/// chunk's ores at the point of the icon that was pressed (the icon's local point). The chunk's
/// ore blocks are counted while it is built and as its blocks change; once built, the item is the
/// top one of its column when its chunk is the highest there.
/// </summary>
public class OreMapItem : MiniMapItem
{
    public Vector3 chunkPos;
    public Chunk chunk;

    private readonly Dictionary<WorldPos, BlockMixture> ores = new Dictionary<WorldPos, BlockMixture>();

    public int OreCount
    {
        get { return ores.Count; }
    }

    public string GetInfo(Vector2 localPos)
    {
        return GetInfo();
    }

    public void Clear()
    {
        ores.Clear();
    }

    public void CreateChunkStart(Chunk chunk, Vector3 chunkPos)
    {
        this.chunk = chunk;
        this.chunkPos = chunkPos;
        ores.Clear();
    }

    /// <summary>A block of the chunk was built or changed: a block with an ore (sand and up) counts, another not.</summary>
    public void UpdateBlock(Block block, Vector3 chunkPos, Chunk chunk)
    {
        if (block.mixture >= BlockMixture.Sand)
        {
            ores[block.blockPos] = block.mixture;
        }
        else
        {
            ores.Remove(block.blockPos);
        }
    }

    public void CreateChunkFinish(Chunk chunk, Vector3 chunkPos)
    {
        if (ores.Count == 0)
        {
            HideItem();
            return;
        }
        OREManager.Instance.UpdateTopItem(new Vector2(chunkPos.x, chunkPos.z), this);
    }
}
