using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.BattleRoyale
{
    /// <summary>Asks for the room's vehicles (WcBattleRoyal.getCarConfig); the area is the room's (-10, room id).</summary>
    [MessagePackObject(true)]
    public class GetVehiclePosition : Cmd
    {
        public int room_id;

        public GetVehiclePosition(int room_id)
        {
            this.room_id = room_id;
            SetArea(-10, room_id);
        }
    }

    /// <summary>A vehicle left at a position "x,y,z" (WcBattleRoyal.carPosition).</summary>
    [MessagePackObject(true)]
    public class UpdateVehiclePosition : Cmd
    {
        public int room_id;
        public string item_id;
        public string position;

        public UpdateVehiclePosition(int room_id)
        {
            this.room_id = room_id;
            cmd = "WcBattleRoyal." + WcBattleRoyal.carPosition;
            SetArea(-10, room_id);
        }
    }

    /// <summary>A vehicle of the room: its item, where it stands ("x,y,z"), and the user who left it there.</summary>
    [MessagePackObject(true)]
    public class BRVehiclePos
    {
        public int user_id;
        public string item_id;
        public string position;
    }

    /// <summary>The room's vehicles (the reply to getCarConfig).</summary>
    [MessagePackObject(true)]
    public class BRVehiclePosList
    {
        public List<BRVehiclePos> data;
    }

    /// <summary>Uses an amount of an item of a user's match backpack (WcBattleRoyal.useBackpack).</summary>
    [MessagePackObject(true)]
    public class UseItemInBackpack : Cmd
    {
        public int room_id;
        public int user_id;
        public int item_id;
        public int amount;

        public UseItemInBackpack(int room_id)
        {
            this.room_id = room_id;
            SetArea(-10, room_id);
        }
    }

    /// <summary>One item of a user's match backpack.</summary>
    [MessagePackObject(true)]
    public class BRBackpackItem
    {
        public int user_id;
        public int item_id;
        public int amount;
    }

    /// <summary>The room's backpacks (the reply to getInventory, and each change after a use).</summary>
    [MessagePackObject(true)]
    public class BRBackpackList
    {
        public List<BRBackpackItem> data;
    }
}
