/*
 * Keeps minimap ore markers in step with the voxel world's chunks and can paint a texture of
 * ground materials around a reference point. Chunk events arrive in order: OnChunkCreate attaches
 * or resets an OreMapItem on the chunk and stores it in chunkItemMap, OnChunkCreateFinish
 * completes it, UpdateOreOnMinimap forwards block changes, and OnChunkDestroy removes it. Running
 * ore and chunk totals are kept along the way, and groupMap keeps the highest item for each xz
 * column. ColorMap is built lazily from the texture configs and supplies the pixel block for each
 * block-mixture value when DrawtoOnePic fills the texture one column per frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using CustomData;
using CustomData.Map;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[Serializable]
public class BlockBaseTexture2DConfig
{
    public Texture2D Air;
    public Texture2D Grass;
    public Texture2D Soil;
    public Texture2D Rock;
    public Texture2D Water;
    public Texture2D Snow;
    public Texture2D Ice;
    public Texture2D Gobi;
    public Texture2D Desert;

    ~BlockBaseTexture2DConfig()
    {
        Air = null;
        Grass = null;
        Soil = null;
        Rock = null;
        Water = null;
        Snow = null;
        Ice = null;
        Gobi = null;
        Desert = null;
    }
}

[Serializable]
public class BlockMixTexture2DConfig
{
    public Texture2D sandTexture2D;
    public Texture2D tinTexture2D;
    public Texture2D ironTexture2D;
    public Texture2D copperTexture2D;
    public Texture2D bauxiteTexture2D;
    public Texture2D titaniumTexture2D;
    public Texture2D silverTexture2D;
    public Texture2D goldTexture2D;

    ~BlockMixTexture2DConfig()
    {
        sandTexture2D = null;
        tinTexture2D = null;
        ironTexture2D = null;
        copperTexture2D = null;
        bauxiteTexture2D = null;
        titaniumTexture2D = null;
        silverTexture2D = null;
        goldTexture2D = null;
    }
}

public class OREManager : SingletonBehaviour<OREManager>
{
    public Transform OreObjsTransform;
    public bool IsShowLog = false;

    //采掘的方块
    private Dictionary<Chunk, OreMapItem> chunkItemMap = new Dictionary<Chunk, OreMapItem>();
    /// <summary>
    /// One pixel array per block-mixture value, indexed by the mixture cast to int; filled by
    /// InitColors.
    /// </summary>
    public List<Color[]> ColorMap = new List<Color[]>();

    /// <summary>
    /// For each xz column, the OreMapItem with the greatest world y seen so far by UpdateTopItem.
    /// </summary>
    private Dictionary<Vector2, OreMapItem> groupMap = new Dictionary<Vector2, OreMapItem>();

    [Header("Block Base Colors")] 
    public BlockBaseTexture2DConfig blockBaseConfig;
    
    [Header("Block Mix Color")]
    public BlockMixTexture2DConfig blockMixConfig;
    
    public long oreCount; // 当前采掘的矿石数量

    public long chunkCount; // 当前的区块数量


    public float refreshInterval = 2f;
    public float refreshTimer;

    public RawImage OreRaw;
    public Transform OREs;

    public Texture2D mapTexture2D;
    public bool autoRresh = false;


    public void ClearGroup(Vector2 xz)
    {
        // Once a column is removed, the next UpdateTopItem for it stores any item as top.
        groupMap.Remove(xz);
    }

    #region 测试显示当前最高的块

    public bool IsTopItem(Vector2 xz, OreMapItem item)
    {
        if (item == null) return false;
        OreMapItem temp;
        groupMap.TryGetValue(xz, out temp);
        // A missing entry leaves temp null, so an item counts as top only when it is stored for
        // that column.
        return temp == item;
    }

    public void UpdateTopItem(Vector2 xz, OreMapItem item)
    {
        if (item == null) return;
        OreMapItem temp;
        groupMap.TryGetValue(xz, out temp);
        if (temp == null)
        {
            groupMap[xz] = item;
        }
        else
        {
            // Only a strictly higher item replaces the stored one, which is then hidden; an equal
            // or lower newcomer is neither stored nor hidden here.
            if (item.transform.position.y > temp.transform.position.y)
            {
                groupMap[xz] = item;
                temp.HideItem();
            }
        }
    }

    #endregion


    private void Awake()
    {
        Instance = this;
        if (OreObjsTransform == null)
        {
            var ores = GameObject.Find("Ore");
            if (ores) OreObjsTransform = ores.transform;
        }
    }

    #region 配色 + 生成一张图片

    public void InitColors()
    {
        // Array order sets the index: 0 and 1 both map to Air, then sand through gold take 2 to 9,
        // so mixture values outside 0 to 9 have no entry.
        var Block2DList = new[]
        {
            blockBaseConfig.Air,
            blockBaseConfig.Air,
            blockMixConfig.sandTexture2D,
            blockMixConfig.tinTexture2D,
            blockMixConfig.ironTexture2D,
            blockMixConfig.copperTexture2D,
            blockMixConfig.bauxiteTexture2D,
            blockMixConfig.titaniumTexture2D,
            blockMixConfig.silverTexture2D,
            blockMixConfig.goldTexture2D,
        };

        ColorMap.Clear();
        for (int i = 0; i < Block2DList.Length; i++)
        {
            // GetPixels requires readable textures; each array later fills one BlockSize-square
            // cell.
            Color[] pix = Block2DList[i].GetPixels(); //注意这里 是按照矩阵返回color的
            ColorMap.Add(pix);
        }
    }

    #endregion

    private void Log(string str)
    {
        if (IsShowLog) Debug.Log(str);
    }

    private void CreateOREsGroup(Chunk chunk, Vector3 chunkPos)
    {
        var item = chunk.GetComponent<OreMapItem>();
        // Reuses a component already on the chunk; Clear resets it before it is registered.
        if (item == null)
        {
            item = chunk.gameObject.AddComponent<OreMapItem>();
        }

        item.describe = "Ore";
        item.IconSize = 10;
        item.chunkPos = chunkPos;
        item.chunk = chunk;
        item.ItemGroup = MMItemGroupEnum.Ores;
        item.IconEnum = MMIconEnum.OreLow;
        item.Clear();
        // Stored before CreateChunkStart so OnChunkCreateFinish and UpdateOreOnMinimap can find
        // it.
        chunkItemMap[chunk] = item;
        item.CreateChunkStart(chunk, chunkPos);
        Log("CreateOREsGroup:chunk=" + chunk + ",chunkPos=" + chunkPos);
    }

    public void UpdateOreOnMinimap(Block block)
    {
        if (block == null) return;
        var chunk = World.GetChunk(block.blockPos.x, block.blockPos.y, block.blockPos.z);
        // Block changes in chunks with no registered item are ignored.
        if (chunkItemMap.ContainsKey(chunk))
        {
            chunkItemMap[chunk].UpdateBlock(block, chunk.pos.ToVector3(), chunk);
        }
    }

    protected override void OnDestroy()
    {
        ColorMap?.Clear();
        groupMap?.Clear();
        blockBaseConfig = null;
        blockMixConfig = null;
        mapTexture2D = null;
        OreObjsTransform = null;
        OreRaw = null;
        OREs = null;
        base.OnDestroy();
    }

    public void OnChunkCreate(Chunk chunk, WorldPos chunkPos)
    {
        Log("OnChunkCreate +++++++++++++++++++++++++");
        // The totals grow on every call, even for a chunk that is already registered; only item
        // creation is skipped then.
        chunkCount++;
        oreCount += chunk.oreCount;
        if (ColorMap.Count == 0) InitColors();
        if (!chunkItemMap.ContainsKey(chunk))
        {
            CreateOREsGroup(chunk, chunkPos.ToVector3());
        }
    }

    public void OnChunkCreateFinish(Chunk chunk, WorldPos chunkPos)
    {
        if (chunkItemMap.ContainsKey(chunk))
        {
            chunkItemMap[chunk].CreateChunkFinish(chunk, chunkPos.ToVector3());
        }
    }


    public void OnChunkDestroy(Chunk chunk, WorldPos chunkPos)
    {
        Log("OnChunkDestroy:Chunk=" + chunk + ",chunkPos=" + chunkPos);
        // The chunk's count is zeroed after it is subtracted, so a second destroy of the same
        // chunk leaves oreCount unchanged.
        oreCount -= chunk.oreCount;
        chunkCount--;
        chunk.oreCount = 0;
        if (chunkItemMap.ContainsKey(chunk))
        {
            var item = chunkItemMap[chunk];
            if (item)
            {
                item.Clear();
                // Destroys only the OreMapItem component, not the chunk's GameObject.
                Destroy(item);
            }

            chunkItemMap.Remove(chunk);
        }
    }


    public void WriteToFile(Texture2D mapTexture2D)
    {
        if (mapTexture2D == null)
            return;
        // Writes the PNG to a fixed path, creating its folder if needed, then opens the file with
        // the system's default handler.
        var pngData = mapTexture2D.EncodeToPNG();
        string path = "C:/zenretec/MapEditor/ore_test.png";
        var dir = Path.GetDirectoryName(path);
        if (!Directory.Exists(dir))
            Directory.CreateDirectory(dir);
        File.WriteAllBytes(path, pngData);
        Application.OpenURL(path);
    }

    /// <summary>
    /// 地图上的区块大小
    /// </summary>
    public int ChunkSize
    {
        get { return Chunk.chunkSize; }
    }

    /// <summary>
    /// 地图上区块的方块数
    /// </summary>
    public int BlockSize
    {
        // Pixels per block in the drawn texture: MiniMap's WorldPositionRatio truncated to an int.
        get { return (int)MiniMap.Instance.WorldPositionRatio; }
    }


    void LateUpdate()
    {
        // With autoRresh the ore map around the player is drawn again every refreshInterval seconds.
        if (!autoRresh || MapManager.Reference == null)
        {
            return;
        }
        refreshTimer += Time.deltaTime;
        if (refreshTimer < refreshInterval)
        {
            return;
        }
        // The timer restarts at zero, so leftover time is dropped; a new coroutine starts every
        // interval even if the previous one is still drawing.
        refreshTimer = 0;
        if (ColorMap.Count == 0) InitColors();
        Vector3 pos = MapManager.Reference.position;
        // Covers 256 by 256 pixels centred on the reference position, floored to whole blocks.
        StartCoroutine(DrawtoOnePic(Mathf.FloorToInt(pos.x), Mathf.FloorToInt(pos.z), 256, 256));
    }

    IEnumerator DrawtoOnePic(int centerX, int centerZ, int texWidth, int texHeight)
    {
        //创建纹理，初始化只走一次
        if (mapTexture2D == null || mapTexture2D.width != texWidth || mapTexture2D.height != texHeight)
        {
            if (mapTexture2D == null)
            {
                mapTexture2D = new Texture2D(texWidth, texHeight, TextureFormat.RGB24, false);
                mapTexture2D.filterMode = FilterMode.Point;
            }
            else
            {
                mapTexture2D.Resize(texWidth, texHeight);
            }

            if (OreRaw)
            {
                OreRaw.rectTransform.sizeDelta = new Vector2(texWidth, texHeight);
                OreRaw.texture = mapTexture2D;
            }
        }

        // Each step draws one world block as a BlockSize square. With 256 pixels and BlockSize 4,
        // i runs from 0 to 63, and a centerX of 100 gives x from 68 to 131, written at pixel
        // columns 0 to 252.
        for (int i = 0; i < texWidth / BlockSize; i++)
        {
            for (int k = 0; k < texHeight / BlockSize; k++)
            {
                var x = centerX - texWidth / 2 / BlockSize + i;
                var z = centerZ - texHeight / 2 / BlockSize + k;
                // The colour comes from the terrain generator's block at its default dirt height
                // for each column.
                var y = TerrainGen.GetDefaultDirtHeight(x, z);
                var _BlockMixture = Block.GetBlockMixture(TerrainGen.GetBlockValue(x, y, z));
                var tempPix = SingletonBehaviour<OREManager>.Instance.ColorMap[(int)_BlockMixture];
                var xx = BlockSize;
                var yy = BlockSize;
                mapTexture2D.SetPixels(i * xx, k * yy, xx, yy, tempPix);
            }
            // Yields after each column of blocks; partial results are uploaded every frame only
            // while the minimap is full screen, and a final Apply follows the loop.
            yield return null;
            if (MiniMap.Instance.IsFullScreen) mapTexture2D.Apply();
        }
        mapTexture2D.Apply();
    }
}
