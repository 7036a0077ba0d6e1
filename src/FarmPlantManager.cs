using System.Collections.Generic;
using FarmClass;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The farm's plants: the seed table (Resources "Config/PlantSeedsConfig", {"data": [seeds]}) by seed id.</summary>
public class FarmPlantManager : SingletonBehaviour<FarmPlantManager>
{
    private Dictionary<int, PlantSeeds> seeds;

    /// <summary>The seed with that id; null when the table has none.</summary>
    public PlantSeeds GetPlantSeedsBySeedId(int seedId)
    {
        if (seeds == null)
        {
            seeds = new Dictionary<int, PlantSeeds>();
            TextAsset text = ResourceManager.Load<TextAsset>("Config/PlantSeedsConfig");
            if (text != null)
            {
                foreach (PlantSeeds seed in JObject.Parse(text.text)["data"].ToObject<List<PlantSeeds>>())
                {
                    seeds[seed.seed_id] = seed;
                }
            }
        }
        PlantSeeds found;
        seeds.TryGetValue(seedId, out found);
        return found;
    }
}
