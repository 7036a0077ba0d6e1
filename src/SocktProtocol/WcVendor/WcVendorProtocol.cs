using MessagePack;
using SocktProtocol.WcWorldChunk;
using UnityEngine;

namespace SocktProtocol.WcVendor
{
    /// <summary>The reply to existVendor: 0 when the user has no stall.</summary>
    [MessagePackObject(true)]
    public class ExistStall : Cmd
    {
        public int exist;
    }

    /// <summary>The reply to existVendor1: whether the user has a stall, and the booth quest that follows.</summary>
    [MessagePackObject(true)]
    public class ExistStall_01 : Cmd
    {
        public int exist;
        public int quest_id;
    }

    /// <summary>Asks for a stall at pos, turned to euler, in the village villageId.</summary>
    [MessagePackObject(true)]
    public class RequestCreateStall : Cmd
    {
        public float[] pos;
        public float[] euler;
        public int user_id;
        public int village_id;

        public RequestCreateStall() { }

        public RequestCreateStall(Vector3 pos, Vector3 euler, int uid, int villageId)
        {
            cmd = "WcVendor.addVendor";
            this.pos = new float[] { pos.x, pos.y, pos.z };
            this.euler = new float[] { euler.x, euler.y, euler.z };
            user_id = uid;
            village_id = villageId;
        }
    }

    /// <summary>A stall made (addVendor): its model, its owner and where it stands.</summary>
    [MessagePackObject(true)]
    public class CreateStall : Cmd
    {
        public int model_id;
        public int user_id;
        public int village_id;
        public string name;
        public float[] pos;
        public float[] euler;

        public ModelData GetModelData()
        {
            return new ModelData { id = model_id, name = name, city_id = village_id, building_type = "Stall", pos = pos, euler = euler };
        }
    }

    /// <summary>A stall taken away (removeVendor).</summary>
    [MessagePackObject(true)]
    public class RemoveStall : Cmd
    {
        public int model_id;
        public int user_id;
    }

    /// <summary>Puts a stall's goods up: one entry a slot, "slot,item id,amount,coins,unique id".</summary>
    [MessagePackObject(true)]
    public class RequestUpdateStallStocks : Cmd
    {
        public int model_id;
        public string[] stock;

        public RequestUpdateStallStocks() { }

        public RequestUpdateStallStocks(int stallID, string[] stock)
        {
            cmd = "WcVendor.updateStock1";
            model_id = stallID;
            this.stock = stock;
        }
    }

    /// <summary>A stall's goods now (updateStock1), in RequestUpdateStallStocks' form.</summary>
    [MessagePackObject(true)]
    public class UpdateStallStocks : Cmd
    {
        public string[] stock;
        public int model_id;
        public int user_id;
    }

    /// <summary>Buys amount of the item in a stall's slot.</summary>
    [MessagePackObject(true)]
    public class RequestBuy : Cmd
    {
        public int slot_id;
        public int model_id;
        public int item_id;
        public int amount;
        public string unique_id;

        public RequestBuy() { }

        public RequestBuy(int sid, int mid, int itemID, int amount, string unique_id)
        {
            cmd = "WcVendor.buy";
            slot_id = sid;
            model_id = mid;
            item_id = itemID;
            this.amount = amount;
            this.unique_id = unique_id;
        }
    }

    /// <summary>
    /// A purchase's outcome: code "200" with the slot's row after it (amount left, coins a piece),
    /// "401" one's own stall, "403" the buyer's coins are short, "503" the stall has too few.
    /// </summary>
    [MessagePackObject(true)]
    public class TradingResult : Cmd
    {
        public string code;
        public int slot_id;
        public int item_id;
        public int amount;
        public int coins;
        public string unique_id;
        public int buyer_id;
        public int seller_id;
        public int model_id;
    }
}
