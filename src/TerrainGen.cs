/*
 * Produces block values for the voxel world by checking sources in priority order: cached
 * overrides first, then village blocks, then noise terrain made of caves, water below waterDepth,
 * a surface from GenerateRules, a soil band and deeper rock or snow by height, with ores mixed
 * into solid blocks. ChunkGen fills a chunk array column by column through ChunkColumnGen, while
 * GetBlockValue answers the same question for a single position. GetNoise maps simplex noise into
 * 0..max and is used throughout, including by the other classes. The override cache is static and
 * shared.
 */
using CustomData.Map;
using SimplexNoise;
using System.Collections.Generic;
using UnityEngine;
using EvroBex;

public class TerrainGen
{
    /// <summary>
    /// Created on the first write; a missing entry is reported as -1, and that value means "no
    /// override".
    /// </summary>
    private static Dictionary<WorldPos, int> cacheBlockValues;
    public static void AddCacheBlockValue(int x, int y, int z, int value)
    {
        AddCacheBlockValue(new WorldPos(x, y, z), value);
    }

    public static void AddCacheBlockValue(WorldPos pos, int value)
    {
        if (cacheBlockValues == null)
        {
            cacheBlockValues = new Dictionary<WorldPos, int>();
        }
        // A later write for the same position replaces the earlier value.
        if (cacheBlockValues.ContainsKey(pos))
        {
            cacheBlockValues[pos] = value;
        }
        else
        {
            cacheBlockValues.Add(pos, value);
        }
    }

    public static int GetCacheBlockValue(int x, int y, int z)
    {
        return GetCacheBlockValue(new WorldPos(x, y, z));
    }

    public static int GetCacheBlockValue(WorldPos pos)
    {
        if (cacheBlockValues == null)
        {
            return -1;
        }
        int result = -1;
        if (cacheBlockValues.TryGetValue(pos, out result))
        {
            return result;
        }
        return -1;
    }

    public static int[,,] ChunkGen(WorldPos pos, int chunkSize)
    {
        // The array is allocated only when a non-zero block lands in the chunk, so an all-air
        // chunk returns null.
        int[,,] blockTypes = null;
        for (int x = pos.x; x < pos.x + chunkSize; x++)
        {
            for (int z = pos.z; z < pos.z + chunkSize; z++)
            {
                blockTypes = ChunkColumnGen(pos, x, z, blockTypes, chunkSize);
            }
        }
        return blockTypes;
    }

    private static int[,,] ChunkColumnGen(WorldPos pos, int x, int z, int[,,] blockTypes, int chunkSize)
    {
        // Height and soil depth are computed once per column and reused for every y.
        int dirtHeight = GetDefaultDirtHeight(x, z);
        int soilDepth = GetNoise(x, 0, z, TerrainConfig.soilDepthFrequency, TerrainConfig.maxSoilDepth);
        int value;
        for (int y = pos.y; y < pos.y + chunkSize; y++)
        {
            value = GetCacheBlockValue(x, y, z);
            // A cached override takes precedence over both village and generated blocks.
            if (value != -1)
            {
                blockTypes = SetBlockType(x, y, z, value, pos, blockTypes, chunkSize);
                continue;
            }
            value = TerrainVillage.GetBlockValue(x, y, z);
            if (value != -1)
            {
                blockTypes = SetBlockType(x, y, z, value, pos, blockTypes, chunkSize);
                continue;
            }
            // Above ground, a column whose ground lies below waterDepth is filled with water up to
            // waterDepth; every other position stays air, because nothing is written.
            if (y > dirtHeight)
            {
                if (dirtHeight < TerrainConfig.waterDepth && y < TerrainConfig.waterDepth)
                {
                    value = Block.GetBlockValue(BlockSpace.BlockBase.Water, BlockSpace.BlockMixture.Model);
                    blockTypes = SetBlockType(x, y, z, value, pos, blockTypes, chunkSize);
                }
                continue;
            }
            // Cave noise at or below caveSize hollows out positions that would otherwise be solid.
            int surface = GetNoise(x, y, z, TerrainConfig.caveFrequency, 100);
            if (TerrainConfig.caveSize >= surface)
            {
                continue;
            }
            BlockSpace.BlockBase b = GenerateRules.GetSurface(x, y, z);
            if (y == dirtHeight)
            {
                blockTypes = SetBlockType(x, y, z, GetOreValue(x, y, z, b), pos, blockTypes, chunkSize);
            }
            else if (y < dirtHeight)
            {
                // Within soilDepth of the surface, Grass columns get Soil and other surfaces
                // repeat their own type; deeper blocks come from GetBlockBase layer 2.
                if (y >= dirtHeight - soilDepth)
                {
                    if (b == BlockSpace.BlockBase.Grass)
                        blockTypes = SetBlockType(x, y, z, GetOreValue(x, y, z, BlockSpace.BlockBase.Soil), pos, blockTypes, chunkSize);
                    else
                        blockTypes = SetBlockType(x, y, z, GetOreValue(x, y, z, b), pos, blockTypes, chunkSize);
                }
                else
                {
                    blockTypes = SetBlockType(x, y, z, GetOreValue(x, y, z, GetBlockBase(x, y, z, 2)), pos, blockTypes, chunkSize);
                }
            }
        }
        return blockTypes;
    }



    /// <summary>
    /// The offset spans -h/2..h/2 where h is mountainHeightOffset: with h = 20, noise 0..20 becomes
    /// -10..10. Above the shifted snow line, layer 0 gives Snow, layer 1 gives Ice and other layers
    /// give Rock. The rock line moves by only half the offset. Below both lines, the block type
    /// whose enum value is 1 + layer is returned.
    /// </summary>
    private static BlockSpace.BlockBase GetBlockBase(int x, int y, int z, int layer)
    {
        int offset = GetNoise(x, y, z, TerrainConfig.terrainGroundFrequency, TerrainConfig.mountainHeightOffset);
        offset -= (TerrainConfig.mountainHeightOffset / 2);
        if (y >= TerrainConfig.snowMountainHeight + offset)
        {
            if (layer == 0)
            {
                return BlockSpace.BlockBase.Snow;
            }
            if (layer == 1)
            {
                return BlockSpace.BlockBase.Ice;
            }
            return BlockSpace.BlockBase.Rock;
        }
        else if (y >= TerrainConfig.rockMountainHeight + offset / 2)
        {
            return BlockSpace.BlockBase.Rock;
        }
        return (BlockSpace.BlockBase)(1 + layer);
    }
    /// <summary>
    /// 获取雪山顶高度
    /// </summary>
    public static int GetSnowMountainDir(int x, int y, int z)
    {
        int offset = GetNoise(x, y, z, TerrainConfig.terrainGroundFrequency, TerrainConfig.mountainHeightOffset);
        offset -= (TerrainConfig.mountainHeightOffset / 2);
        return TerrainConfig.snowMountainHeight + offset;
    }

    public static bool HasTree(int x, int y, int z, int dir)
    {
        // A tree only stands on the surface height passed as dir, above water level, where
        // PlantDistribution allows it.
        return y == dir && dir > TerrainConfig.waterDepth && PlantDistribution.HasTree(x, 0, z);
    }

    public static bool HasOre(int x, int y, int z)
    {
        // Applies the same density threshold as GetOreValue, then compares against only the first
        // ore threshold.
        if (GetNoise(x, y, z, TerrainConfig.OreDensity, 100) >= TerrainConfig.OrePercent)
        {
            return false;
        }
        return (GetNoise(x, y, z, TerrainConfig.oreEigenValue, TerrainConfig.oreTotalProportion) > TerrainConfig.oreComparisonValues[0]);
    }

    private static int[,,] SetBlockType(int x, int y, int z, int value, WorldPos pos, int[,,] blockTypes, int chunkSize)
    {
        // Zero values and positions outside the chunk are dropped. Coordinates are converted to
        // chunk-local indices, and the first non-zero value written to a cell is kept.
        if (value != 0)
        {
            x -= pos.x;
            y -= pos.y;
            z -= pos.z;
            if (x >= 0 && x < chunkSize && y >= 0 && y < chunkSize && z >= 0 && z < chunkSize)
            {
                if (blockTypes == null)
                {
                    blockTypes = new int[chunkSize, chunkSize, chunkSize];
                }
                if (blockTypes[x, y, z] == 0)
                {
                    blockTypes[x, y, z] = value;
                }
            }
        }
        return blockTypes;
    }

    /// <summary>
    /// 得到地图噪点
    /// </summary>
    /// <param name="scale">噪点频率</param>
    /// <param name="max">最大值</param>
    public static int GetNoise(int x, int y, int z, float scale, int max)
    {
        // Shifts the noise by 1 and scales it by max/2, so -1..1 becomes 0..max: 0.3 with max 100
        // gives floor(1.3*50) = 65.
        return (Mathf.FloorToInt((Noise.Generate(x * scale, y * scale, z * scale) + 1f) * ((float)max / 2f)));
    }

    /// <summary>
    /// 获取泥土高度
    /// </summary>
    public static int GetDirtHeight(int x, int z)
    {
        // A village height wins; -1 means no village there.
        int dirtHeight = TerrainVillage.GetDirtHeight(x, z);
        if (dirtHeight == -1)
        {
            return GetDefaultDirtHeight(x, z);
        }
        return dirtHeight;
    }

    /// <summary>
    /// 默认地形高度
    /// </summary>
    public static int GetDefaultDirtHeight(int x, int z)
    {
        // height spans 0..2000, and height / 1000 is integer division, so the frequency is
        // multiplied by 1, 10 or 100, then by the remainder / 100 when that exceeds 100. For
        // example, height 1350 gives 10 * 3.5 = 35 times terrainCoefficient. The result adds the
        // mountain noise to the ground noise.
        int height = GetNoise(x, 0, z, TerrainConfig.terrainHeightFrequency, 2000);
        float coefficient = TerrainConfig.terrainCoefficient * Mathf.Pow(10, height / 1000);
        int tempHeight = (height % 1000);
        if (tempHeight > 100)
        {
            coefficient *= tempHeight / 100f;
        }
        return GetNoise(x, 0, z, coefficient, TerrainConfig.terrainMaxHeight) + GetNoise(x, 0, z, TerrainConfig.terrainGroundFrequency, TerrainConfig.terrainGroundHeight);
    }

    public static float GetSlope(int x, int z)
    {
        if (TerrainVillage.GetDirtHeight(x, z) != -1)
            return 0f;

        // Returns the same 0..2000 value that sets the frequency in GetDefaultDirtHeight, or 0
        // inside a village.
        return GetNoise(x, 0, z, TerrainConfig.terrainHeightFrequency, 2000);
    }

    private static int GetValueIndexByPercent(int x, int y, int z, float scale, int[] percentList, int max = 100)
    {
        if (percentList == null)
            return 0;
        // Returns the first index whose threshold is at or above the noise; thresholds must
        // ascend, and noise above all of them falls back to 0.
        int percent = GetNoise(x, y, z, scale, max);
        for (int i = 0; i < percentList.Length; i++)
        {
            if (percent <= percentList[i])
            {
                return i;
            }
        }
        return 0;
    }

    public static int GetBlockValue(int x, int y, int z)
    {
        int value = GetCacheBlockValue(x, y, z);
        if (value != -1)
            return value;

        value = TerrainVillage.GetBlockValue(x, y, z);
        if (value == -1)
        {

            int cav = GetNoise(x, y, z, TerrainConfig.caveFrequency, 100);
            if (TerrainConfig.caveSize >= cav)
            {
                return 0;
            }
            int dirtHeight = GetDefaultDirtHeight(x, z);
            if (y > dirtHeight)
            {
                if (dirtHeight < TerrainConfig.waterDepth && y < TerrainConfig.waterDepth)
                {
                    return Block.GetBlockValue(BlockSpace.BlockBase.Water, BlockSpace.BlockMixture.Model);
                }
                else
                {
                    return 0;
                }
            }
            else if (y == dirtHeight)
            {
                return GetOreValue(x, y, z, GenerateRules.GetSurface(x, y, z));
            }
            int soilDepth = TerrainGen.GetNoise(x, 0, z, TerrainConfig.soilDepthFrequency, TerrainConfig.maxSoilDepth);
            // Below the soil band, GetBlockBase layer 2 is used; inside the band, layer 1 is used.
            if (y < dirtHeight - soilDepth)
            {
                return GetOreValue(x, y, z, GetBlockBase(x, y, z, 2));
            }
            return GetOreValue(x, y, z, GetBlockBase(x, y, z, 1));
        }
        return value;
    }

    private static int GetOreValue(int x, int y, int z, BlockSpace.BlockBase baseBlock)
    {
        BlockSpace.BlockMixture t = BlockSpace.BlockMixture.No;
        if (GetNoise(x, y, z, TerrainConfig.OreDensity, 100) < TerrainConfig.OrePercent)
        {
            // Ore mixtures start at enum value 2: with thresholds {30, 60, 100}, noise 45 selects
            // index 1, which gives mixture value 3. Positions that fail the density test keep No.
            t = (BlockSpace.BlockMixture)(GetValueIndexByPercent(x, y, z, TerrainConfig.oreEigenValue, TerrainConfig.oreComparisonValues, TerrainConfig.oreTotalProportion) + 2);
        }

        return Block.GetBlockValue(baseBlock, t);
    }
}
