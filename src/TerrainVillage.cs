using System.Collections.Generic;
using CustomData.Map;
using UnityEngine;

/// <summary>The villages of the world's terrain (Resources Config/VillageConfig) and their ground.</summary>
public static class TerrainVillage
{
    private static List<Village> villages;

    private static List<Village> Villages
    {
        get
        {
            if (villages == null)
            {
                TextAsset config = ResourceManager.Load<TextAsset>("Config/VillageConfig");
                villages = (config == null ? null : Json.DeserializeJson<List<Village>>(config.text)) ?? new List<Village>();
            }
            return villages;
        }
    }

    /// <summary>The village at that point, or null.</summary>
    public static Village GetVillage(float x, float y, float z)
    {
        foreach (Village village in Villages)
        {
            if (village.InSide(Mathf.FloorToInt(x), Mathf.FloorToInt(y), Mathf.FloorToInt(z)))
            {
                return village;
            }
        }
        return null;
    }

    /// <summary>The height of a village's ground at x, z; -1 outside the villages.</summary>
    public static int GetDirtHeight(int x, int z)
    {
        Village village = GetVillage(x, 0, z);
        return village == null ? -1 : village.height;
    }
}
