// The stand-in for the game's servers: the stalls (vendors) of the game socket. A user has at most
// one stall: WcVendor.existVendor and existVendor1 answer whether the user has one; addVendor makes
// it (a model id from 70001) and tells every client; updateStock1 keeps its goods (rows "slot,item
// id,amount,coins,unique id") and tells every client; buy sells from a slot: 401 from one's own
// stall, 503 when the slot has too few, 403 when the buyer's coins (the shop's backpack) are short,
// else 200 to the buyer and the seller with the slot's row after the sale; removeVendor takes the
// user's stall away and tells every client. The web API keeps the start of each user's booth
// quest: WcQuest.resetQuestStartTime sets it to now, WcQuest.getQuestStartTime answers
// "quest id_start" (unix seconds; now when it was never set).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    private class Stall
    {
        public int ModelId;
        public int UserId;
        public Client Owner;
        public JObject Made;
        public readonly SortedDictionary<string, string[]> Goods = new SortedDictionary<string, string[]>();
    }

    private readonly Dictionary<int, Stall> stalls = new Dictionary<int, Stall>();
    private int nextStallId = 70001;

    private readonly Dictionary<string, long> boothStarts = new Dictionary<string, long>();

    private string VendorApiReply(string cmd, JObject message)
    {
        if (cmd != "WcQuest.resetQuestStartTime" && cmd != "WcQuest.getQuestStartTime")
        {
            return null;
        }
        string questId = ((int?)message["quest_id"] ?? 0).ToString();
        string key = message["user_id"] + "_" + questId;
        long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        lock (boothStarts)
        {
            long start;
            if (cmd == "WcQuest.resetQuestStartTime" || !boothStarts.TryGetValue(key, out start))
            {
                start = boothStarts[key] = now;
            }
            return questId + "_" + start;
        }
    }

    private void HandleVendors(Client client, string cmd, JObject message)
    {
        if (!cmd.StartsWith("WcVendor."))
        {
            return;
        }
        int userId = WorldUserId(client);
        Stall mine;
        lock (stalls)
        {
            mine = null;
            foreach (Stall stall in stalls.Values)
            {
                if (stall.UserId == userId)
                {
                    mine = stall;
                }
            }
        }
        switch (cmd)
        {
            case "WcVendor.existVendor":
                Send(client, new JObject { { "cmd", cmd }, { "exist", mine == null ? 0 : 1 } });
                break;
            case "WcVendor.existVendor1":
                Send(client, new JObject { { "cmd", cmd }, { "exist", mine == null ? 0 : 1 }, { "quest_id", 0 } });
                break;
            case "WcVendor.addVendor":
                JObject made;
                lock (stalls)
                {
                    if (mine != null)
                    {
                        stalls.Remove(mine.ModelId);
                    }
                    var stall = new Stall { ModelId = nextStallId++, UserId = userId, Owner = client };
                    stall.Made = new JObject
                    {
                        { "cmd", cmd }, { "model_id", stall.ModelId }, { "user_id", userId }, { "village_id", message["village_id"] },
                        { "name", "Stall" }, { "pos", message["pos"] }, { "euler", message["euler"] },
                    };
                    stalls[stall.ModelId] = stall;
                    made = stall.Made;
                }
                if (mine != null)
                {
                    SendToWorld(new JObject { { "cmd", "WcVendor.removeVendor" }, { "model_id", mine.ModelId }, { "user_id", userId } });
                }
                SendToWorld(made);
                break;
            case "WcVendor.updateStock1":
                Stall updated;
                JArray stock = message["stock"] as JArray ?? new JArray();
                lock (stalls)
                {
                    if (!stalls.TryGetValue((int?)message["model_id"] ?? 0, out updated) || updated.UserId != userId)
                    {
                        return;
                    }
                    updated.Goods.Clear();
                    foreach (JToken row in stock)
                    {
                        string[] fields = ((string)row).Split(',');
                        updated.Goods[fields[0]] = fields;
                    }
                }
                SendToWorld(new JObject { { "cmd", cmd }, { "stock", stock }, { "model_id", updated.ModelId }, { "user_id", userId } });
                break;
            case "WcVendor.buy":
                SellFromStall(client, userId, message);
                break;
            case "WcVendor.removeVendor":
                if (mine != null)
                {
                    lock (stalls)
                    {
                        stalls.Remove(mine.ModelId);
                    }
                    SendToWorld(new JObject { { "cmd", cmd }, { "model_id", mine.ModelId }, { "user_id", userId } });
                }
                break;
        }
    }

    private void SellFromStall(Client buyer, int buyerId, JObject message)
    {
        int amount = (int?)message["amount"] ?? 0;
        string slot = ((int?)message["slot_id"] ?? 0).ToString();
        var result = new JObject { { "cmd", "WcVendor.buy" }, { "slot_id", message["slot_id"] }, { "item_id", message["item_id"] }, { "amount", amount },
            { "unique_id", message["unique_id"] }, { "buyer_id", buyerId }, { "model_id", message["model_id"] } };
        Stall stall;
        string[] row;
        lock (stalls)
        {
            if (!stalls.TryGetValue((int?)message["model_id"] ?? 0, out stall) || !stall.Goods.TryGetValue(slot, out row))
            {
                result["code"] = "503";
                Send(buyer, result);
                return;
            }
            result["seller_id"] = stall.UserId;
            int left = int.Parse(row[2]);
            int price = int.Parse(row[3]);
            result["coins"] = price;
            if (stall.UserId == buyerId)
            {
                result["code"] = "401";
            }
            else if (amount <= 0 || left < amount)
            {
                result["code"] = "503";
            }
            else
            {
                lock (bags)
                {
                    Bag bag = BagOf(buyer);
                    if (bag.Coins < price * amount)
                    {
                        result["code"] = "403";
                    }
                    else
                    {
                        bag.Coins -= price * amount;
                        BagOf(stall.Owner).Coins += price * amount;
                        int had;
                        bag.Items.TryGetValue(row[1], out had);
                        bag.Items[row[1]] = had + amount;
                        row[2] = (left - amount).ToString();
                        result["code"] = "200";
                        result["amount"] = left - amount;
                    }
                }
            }
        }
        Send(buyer, result);
        if ((string)result["code"] == "200" && stall.Owner != buyer)
        {
            Send(stall.Owner, result);
        }
    }

    /// <summary>The user id the client joined the world with (0 before it joined).</summary>
    private int WorldUserId(Client client)
    {
        lock (worldUsers)
        {
            WorldUser user;
            return worldUsers.TryGetValue(client, out user) ? user.UserId : 0;
        }
    }

    private void SendToWorld(JObject message)
    {
        Client[] all;
        lock (worldUsers)
        {
            all = new List<Client>(worldUsers.Keys).ToArray();
        }
        foreach (Client client in all)
        {
            Send(client, message);
        }
    }
}
