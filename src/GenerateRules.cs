/*
 * Chooses a surface block type for a world column by turning three noise-derived factors (height,
 * temperature and rainfall) into weights through level tables, summing them and finding the block
 * style whose min/max range holds the sum. LoadTable fills the static tables that every caller
 * shares. GetSurface and GetBRSurface call it lazily while BlockStyleArray is still null.
 * SetWeather reuses GetSurface to pick a sky dome weather, but only when the surface under a point
 * and its 5x5 neighbourhood agree. It remembers the last surface it acted on in a static field.
 */
using CustomData.Map;
using System.Collections.Generic;
using UnityEngine;
using ZenretecBot;


public class GenerateRules
{
    /// <summary>
    /// Keys of InfluenceDic; each table row's type field decides which list it joins.
    /// </summary>
    public enum InfluenceType
    {
        Hight = 0,           //海拔高度
        Temperature,       //温度
        Rainfall          //降雨
    }

    /// <summary>
    /// Clears the static tables that all callers share, so the next GetSurface call reloads them.
    /// </summary>
    ~GenerateRules()
    {
        BlockStyleArray = null;
        if (InfluenceDic != null) InfluenceDic.Clear();
    }
    /// <summary>
    /// One list per influence type, kept in table order. LoadTable and GetWeight treat index 0 as
    /// the lowest level and the last entry as the highest, so rows must be sorted by ascending
    /// Level.
    /// </summary>
    public static Dictionary<InfluenceType, List<InfluenceData>> InfluenceDic = new Dictionary<InfluenceType, List<InfluenceData>>();
    /// <summary>
    /// Null means the tables are not loaded yet; GetSurface and GetBRSurface use it as the
    /// lazy-load flag.
    /// </summary>
    public static BlockBaseStyle[] BlockStyleArray = null;
    public static int maxRainfall = 2000;
    public static int maxTemperature = 50;
    /// <summary>
    /// After LoadTable, minTemperature holds the lowest temperature level and maxTemperature holds
    /// the span above it, not the top level.
    /// </summary>
    public static int minTemperature = 50;

    public static void LoadTable()
    {
        BlockStyleArray = ReadTable.ReadArray<BlockBaseStyle>("terrainGenerationRules_BlockStyle");
        // Rows are appended to any lists already present rather than replacing them.
        var tables = ReadTable.ReadArray<InfluenceData>("terrainGenerationRules");
        for (int i = 0; i < tables.Length; i++)
        {
            if (!InfluenceDic.ContainsKey(tables[i].type))
                InfluenceDic[tables[i].type] = new List<InfluenceData>();
            InfluenceDic[tables[i].type].Add(tables[i]);
        }
        // Indexing a type with no rows throws KeyNotFoundException, so the table must contain
        // Rainfall and Temperature entries.
        maxRainfall = InfluenceDic[InfluenceType.Rainfall][InfluenceDic[InfluenceType.Rainfall].Count - 1].Level;
        maxTemperature = InfluenceDic[InfluenceType.Temperature][InfluenceDic[InfluenceType.Temperature].Count - 1].Level;
        minTemperature = InfluenceDic[InfluenceType.Temperature][0].Level;
        // Turns the top level into a span: with levels -20..40, min is -20 and maxTemperature
        // becomes 60, so noise over 0..60 plus -20 covers -20..40.
        maxTemperature -= minTemperature;
    }
    /// <summary>
    /// 得到地表信息
    /// </summary>
    public static BlockSpace.BlockBase GetSurface(int x, int y, int z)
    {
        if (BlockStyleArray == null) LoadTable();
        BlockSpace.BlockBase style = BlockSpace.BlockBase.Air;
        // Height is read before the coordinates are jittered, so it belongs to the exact column.
        int hight = TerrainGen.GetDefaultDirtHeight(x, z);
        // Jitters x and z by 0..20 so that biome borders are ragged; the z offset is sampled at
        // the already shifted x.
        x += TerrainGen.GetNoise(x, 0, z, 1, 20);
        z += TerrainGen.GetNoise(x, 0, z, 1, 20);
        int temperature = TerrainGen.GetNoise(x, 0, z, 1.5f * 0.001f, maxTemperature) + minTemperature;
        // Higher ground is colder by one degree per 50 height units: height 500 lowers temperature
        // by 10.
        temperature -= (int)(hight * 0.02f);
        int rainfall = TerrainGen.GetNoise(x, 0, z, 0.75f * 0.001f, maxRainfall);
        //value值代表最终结果
        int value = (int)(GetWeight(InfluenceType.Hight, hight) + GetWeight(InfluenceType.Temperature, temperature) + GetWeight(InfluenceType.Rainfall, rainfall));
        // The first range that contains value wins, so overlapping ranges are settled by table
        // order; if no range matches, Air is returned.
        for (int i = 0; i < BlockStyleArray.Length; i++)
        {
            if (value <= BlockStyleArray[i].max && value >= BlockStyleArray[i].min)
            {
                return BlockStyleArray[i].style;
            }
        }
        return style;
    }

    /// <summary>
    /// 获取君临天下下的地表信息
    /// </summary>
    public static BlockSpace.BlockBase GetBRSurface(int x, int y, int z)
    {
        if (BlockStyleArray == null) LoadTable();
        BlockSpace.BlockBase style = BlockSpace.BlockBase.Air;
        // Same as GetSurface except that the column height comes from the battle-royale terrain
        // instead of TerrainGen.
        int hight = BattleRoyale3DControl.GetDefaultDirtHeight(x, z);
        x += TerrainGen.GetNoise(x, 0, z, 1, 20);
        z += TerrainGen.GetNoise(x, 0, z, 1, 20);
        int temperature = TerrainGen.GetNoise(x, 0, z, 1.5f * 0.001f, maxTemperature) + minTemperature;
        temperature -= (int)(hight * 0.02f);
        int rainfall = TerrainGen.GetNoise(x, 0, z, 0.75f * 0.001f, maxRainfall);
        //value值代表最终结果
        int value = (int)(GetWeight(InfluenceType.Hight, hight) + GetWeight(InfluenceType.Temperature, temperature) + GetWeight(InfluenceType.Rainfall, rainfall));
        for (int i = 0; i < BlockStyleArray.Length; i++)
        {
            if (value <= BlockStyleArray[i].max && value >= BlockStyleArray[i].min)
            {
                return BlockStyleArray[i].style;
            }
        }
        return style;
    }

    /// <summary>
    /// Surface from the last time the weather was actually changed; a matching surface lets later
    /// calls return early.
    /// </summary>
    private static BlockSpace.BlockBase lastBase = BlockSpace.BlockBase.Air;
    private static float rainScale = 0.15f;
    private static int rainCalValue = 0;
    private static int rainValue = 40;
    /// <summary>
    /// Rain is sampled once per rainSize by rainSize cell, so nearby points share one rain
    /// decision.
    /// </summary>
    private static int rainSize = 48;
    public static void SetWeather(int x, int y, int z)
    {
        if (SkyDomeManager.Instance == null) return;

        // Test weather, when enabled, overrides everything, and being inside the nearest city
        // forces normal weather.
        if (SkyDomeManager.Instance.useTestWeather)
        {
            SkyDomeManager.Instance.ChangeWeather(SkyDomeManager.Instance.testWeather);
            return;
        }
        Village city = TerrainVillage.NearestCity;
        if (city != null && city.InSide(x, y, z))
        {
            SkyDomeManager.Instance.ChangeWeather(SkyDomeManager.SkyDomeEnum.eNormal);
            return;
        }
        BlockSpace.BlockBase style = GetSurface(x, 0, z);
        // Unchanged surfaces are skipped, except Grass, which falls through to the
        // position-dependent rain check.
        if (lastBase == style && style != BlockSpace.BlockBase.Grass)
        {
            return;
        }

        // Scans the 5x5 window around the point; any neighbour with a different surface aborts
        // without updating lastBase, so the check repeats on the next call.
        x -= 2;
        z -= 2;
        for (int _x = 0; _x < 5; _x++)
        {
            for (int _z = 0; _z < 5; _z++)
            {
                if (_x == 2 && _z == 2) continue;

                if (style != GetSurface(x + _x, 0, z + _z))
                {
                    return;
                }
            }
        }
        switch (style)
        {
            case BlockSpace.BlockBase.Snow:
            case BlockSpace.BlockBase.Ice:
                SkyDomeManager.Instance.ChangeWeather(SkyDomeManager.SkyDomeEnum.eSnow);
                break;
            case BlockSpace.BlockBase.Rock:
                SkyDomeManager.Instance.ChangeWeather(SkyDomeManager.SkyDomeEnum.eWind);
                break;
            case BlockSpace.BlockBase.Gobi:
            case BlockSpace.BlockBase.Desert:
                SkyDomeManager.Instance.ChangeWeather(SkyDomeManager.SkyDomeEnum.eStandWind);
                break;
            default:
                // x and z are still shifted by -2 here. x / rainSize is integer division, so x =
                // 100 gives cell 2 and a sample at 96. The noise result lies in 0..100, and values
                // below rainValue mean rain.
                rainCalValue = TerrainGen.GetNoise(Mathf.FloorToInt(x / rainSize) * rainSize, 0, Mathf.FloorToInt(z / rainSize) * rainSize, rainScale, 100);
                if (rainCalValue < rainValue)
                {
                    SkyDomeManager.Instance.ChangeWeather(SkyDomeManager.SkyDomeEnum.eRain);
                }
                else
                {
                    SkyDomeManager.Instance.ChangeWeather(SkyDomeManager.SkyDomeEnum.eNormal);
                }
                break;
        }
        lastBase = style;
    }


    /// <summary>
    /// 获取权重
    /// </summary>
    public static float GetWeight(InfluenceType type, int value)
    {
        List<InfluenceData> list = InfluenceDic[type];

        int temp = list.Count - 1;
        if (value == list[temp].Level)
        {
            return list[temp].Level * list[temp].weight;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (value < list[i].Level)
            {
                return list[i].Level * list[i].weight;
            }
        }
        return 0;
    }

}

public class InfluenceData
{
    public int nID;
    public GenerateRules.InfluenceType type;
    /// <summary>
    /// Upper bound used by GetWeight; the last row's Level also sets the rainfall or temperature
    /// range.
    /// </summary>
    public int Level;
    public float weight;
}

public class BlockBaseStyle
{
    public int nID;
    /// <summary>
    /// Inclusive bounds on the summed weight that select this style.
    /// </summary>
    public int min;
    public int max;
    public BlockSpace.BlockBase style;
}
