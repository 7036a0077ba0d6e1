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

    /// <summary>The village of that id, or null.</summary>
    public static Village GetVillage(int id)
    {
        return Villages.Find(village => village.id == id);
    }

    /// <summary>The height of a village's ground at x, z; -1 outside the villages.</summary>
    public static int GetDirtHeight(int x, int z)
    {
        Village village = GetVillage(x, 0, z);
        return village == null ? -1 : village.height;
    }

    /// <summary>
    /// A village's block at a point: its ground is grass on top, soil below and open air above;
    /// -1 outside the villages.
    /// </summary>
    public static int GetBlockValue(int x, int y, int z)
    {
        Village village = GetVillage(x, y, z);
        if (village == null)
        {
            return -1;
        }
        if (y > village.height)
        {
            return 0;
        }
        return Block.GetBlockValue(y == village.height ? BlockSpace.BlockBase.Grass : BlockSpace.BlockBase.Soil, BlockSpace.BlockMixture.No);
    }

    /// <summary>The village nearest to the player (none without a player or a village).</summary>
    public static Village NearestCity
    {
        get
        {
            if (MapManager.Reference == null)
            {
                return null;
            }
            Vector3 pos = MapManager.Reference.position;
            Village nearest = null;
            float best = float.MaxValue;
            foreach (Village village in Villages)
            {
                float distance = Vector3.Distance(new Vector3(pos.x, 0f, pos.z), new Vector3(village.x, 0f, village.z));
                if (distance < best)
                {
                    best = distance;
                    nearest = village;
                }
            }
            return nearest;
        }
    }
}
