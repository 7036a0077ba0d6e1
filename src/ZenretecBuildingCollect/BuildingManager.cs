/*
 * Keeps building upgrade state on the instance held in the static main. It stores the kinds that
 * can be upgraded and the last donation result for each kind.
 */
using System.Collections.Generic;
using SocktProtocol.WcBuildingUpgrade;
using UnityEngine;

namespace ZenretecBuildingCollect
{
    /// <summary>The buildings that the players upgrade with their donations: which kinds can be upgraded, and each one's level and coins given.</summary>
    public class BuildingManager : MonoBehaviour
    {
        public static BuildingManager main;

        public readonly List<string> upgradeable = new List<string>();
        public readonly Dictionary<string, DonateCoinsResult> progress = new Dictionary<string, DonateCoinsResult>();

        void Awake()
        {
            main = this;
        }

        void OnDestroy()
        {
            // Only the instance still registered clears main, so a newer instance that has taken
            // over keeps it.
            if (main == this)
            {
                main = null;
            }
        }

        public void UpdateBuildings(string[] buildings)
        {
            // Each call replaces the whole list, and null leaves it empty.
            upgradeable.Clear();
            if (buildings != null)
            {
                upgradeable.AddRange(buildings);
            }
        }

        public void UpdateBuilding(DonateCoinsResult result)
        {
            // A later result for the same kind replaces the earlier one, and a null kind is stored
            // under the empty string.
            progress[result.building_type ?? ""] = result;
            Debug.Log("[BuildingManager.UpdateBuilding] " + result.building_type + " level " + result.level + ", coins " + result.coins);
        }
    }
}
