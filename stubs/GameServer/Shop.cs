// The stand-in for the game's servers: the shop of the game socket. Each connection has a
// backpack: the coins, the items it starts with and the prices come from the settings' "shop"
// ({"coins": N, "items": {item id: amount}, "prices": {item id: price}}).
// WcUserItemTrade.getInventoryByTime2 answers the backpack; WcUserTrade.buy takes the price of
// the amount from the coins and puts the items in the backpack, or answers an error when the item
// has no price or the coins are short.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    private class Bag
    {
        public int Coins;
        public readonly Dictionary<string, int> Items = new Dictionary<string, int>();
    }

    /// <summary>The settings' "shop".</summary>
    private JObject shop = new JObject();

    private readonly Dictionary<Client, Bag> bags = new Dictionary<Client, Bag>();

    private void HandleShop(Client client, string cmd, JObject message)
    {
        switch (cmd)
        {
            case "WcUserItemTrade.getInventoryByTime2":
                Send(client, BagReply(client, cmd));
                break;
            case "WcUserTrade.buy":
                Send(client, Buy(client, (string)message["item_id"], (int?)message["amount"] ?? 0));
                break;
        }
    }

    private Bag BagOf(Client client)
    {
        Bag bag;
        if (!bags.TryGetValue(client, out bag))
        {
            bag = bags[client] = new Bag { Coins = (int?)shop["coins"] ?? 0 };
            foreach (var item in (JObject)shop["items"] ?? new JObject())
            {
                bag.Items[item.Key] = (int)item.Value;
            }
        }
        return bag;
    }

    private JObject BagReply(Client client, string cmd)
    {
        var inventory = new JArray();
        lock (bags)
        {
            Bag bag = BagOf(client);
            int slot = 0;
            foreach (var item in bag.Items)
            {
                inventory.Add(new JObject { { "slot_id", slot++ }, { "item_id", item.Key }, { "amount", item.Value } });
            }
            return new JObject { { "cmd", cmd }, { "coins", bag.Coins }, { "inventory", inventory } };
        }
    }

    private JObject Buy(Client client, string itemId, int amount)
    {
        var reply = new JObject { { "cmd", "WcUserTrade.buy" }, { "item_id", itemId }, { "amount", amount } };
        int? price = itemId == null ? null : (int?)shop["prices"]?[itemId];
        lock (bags)
        {
            Bag bag = BagOf(client);
            if (price == null || amount <= 0)
            {
                reply["error"] = "no such goods";
            }
            else if (bag.Coins < price.Value * amount)
            {
                reply["error"] = "not enough coins";
            }
            else
            {
                bag.Coins -= price.Value * amount;
                int had;
                bag.Items.TryGetValue(itemId, out had);
                bag.Items[itemId] = had + amount;
            }
        }
        return reply;
    }
}
