using MessagePack;

namespace SocktProtocol.WcBuildingUpgrade
{
    /// <summary>The kinds of building that can be upgraded now (WcBuildingUpgrade.getUpgradeableBuildings).</summary>
    [MessagePackObject(true)]
    public class UpgradeableBuildings : Cmd
    {
        public string[] buildings;
    }

    /// <summary>
    /// The result of a donation to a building's upgrade (WcBuildingUpgrade.getBuildingProgress):
    /// code 200 with the building's level and the coins given so far, 403 not enough coins, 404 no
    /// such building.
    /// </summary>
    [MessagePackObject(true)]
    public class DonateCoinsResult : Cmd
    {
        public int code;
        public string building_type;
        public int level;
        public int coins;
    }

    /// <summary>A building was upgraded (WcBuildingUpgrade.upgrade): its old models go and the new ones come.</summary>
    [MessagePackObject(true)]
    public class BuildingUpgrade : Cmd
    {
        public int[] old_model_ids;
        public int[] new_model_ids;
    }

    /// <summary>The building of the room is being upgraded (WcBuildingUpgrade.inside): the users in it must leave.</summary>
    [MessagePackObject(true)]
    public class BuildingUpgradeInside : Cmd
    {
        public int room_id;
        public string building_type;
        public int level;
    }

    /// <summary>An upgrade's animation ended (WcBuildingUpgrade.finished).</summary>
    [MessagePackObject(true)]
    public class BuildingUpgradeEnd : Cmd
    {
        public int animation_id;
    }

    /// <summary>A building's upgrade started or completed (WcBuildingUpgrade.startUpgrade, completedUpgrade).</summary>
    [MessagePackObject(true)]
    public class UpgradeMessage : Cmd
    {
        public string building_type;
    }
}
