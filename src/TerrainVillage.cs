using System.Collections.Generic;
using BlockSpace;
using CustomData.Map;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The villages' ground in the terrain (Resources "Config/VillageConfig", a list of Village): flat
/// at the village's height, grass on top and soil below, open air above. -1 means the point is in
/// no village.
/// </summary>
public static class TerrainVillage
{
    private const string villageConfigPath = "Config/VillageConfig";

    private static List<Village> villages;

    private static List<Village> Villages
    {
        get
        {
            if (villages == null)
            {
                TextAsset text = ResourceManager.Load<TextAsset>(villageConfigPath);
                villages = text == null ? new List<Village>() : JsonConvert.DeserializeObject<List<Village>>(text.text);
            }
            return villages;
        }
    }

    private static Village Find(int x, int z)
    {
        foreach (Village village in Villages)
        {
            if (village.InSide(x, 0, z))
            {
                return village;
            }
        }
        return null;
    }

    public static int GetBlockValue(int x, int y, int z)
    {
        Village village = Find(x, z);
        if (village == null)
        {
            return -1;
        }
        if (y > village.height)
        {
            return 0;
        }
        return Block.GetBlockValue(y == village.height ? BlockBase.Grass : BlockBase.Soil, BlockMixture.No);
    }

    public static int GetDirtHeight(int x, int z)
    {
        Village village = Find(x, z);
        return village == null ? -1 : village.height;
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
