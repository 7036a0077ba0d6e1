// The stand-in for the game's servers: the battle royale room of the game socket. The room's
// vehicles start where the settings' "battleRoyale" puts them ({"vehicles": [{item_id, position
// "x,y,z"}], "backpack": [{item_id, amount}]}); WcBattleRoyal.getCarConfig answers where they stand;
// WcBattleRoyal.carPosition moves one where a user left it and tells every client; each user's
// match backpack starts with the settings' backpack: WcBattleRoyal.getInventory answers it and
// WcBattleRoyal.useBackpack takes the amount used (not below 0) and tells every client the entry;
// a hit (WcBattleRoyal.attack) takes its data's damage off the target's HP (100 at first) and every
// client hears it as an attack result (WcAttack.attack: attacker, item, target, -damage).
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>The settings' "battleRoyale".</summary>
    private JObject battleRoyale = new JObject();

    private Dictionary<string, string> vehiclePositions;
    private readonly Dictionary<int, Dictionary<int, int>> backpacks = new Dictionary<int, Dictionary<int, int>>();
    private readonly Dictionary<int, int> brHp = new Dictionary<int, int>();

    private void HandleBattleRoyale(Client client, string cmd, JObject message)
    {
        switch (cmd)
        {
            case "WcBattleRoyal.getCarConfig":
                Send(client, new JObject { { "cmd", cmd }, { "data", Vehicles() } });
                break;
            case "WcBattleRoyal.carPosition":
                string itemId = (string)message["item_id"];
                lock (battleRoyale)
                {
                    Vehicles();
                    vehiclePositions[itemId] = (string)message["position"];
                }
                SendToAll(new JObject { { "cmd", cmd }, { "user_id", UserOf(client) }, { "item_id", itemId }, { "position", message["position"] } }.ToString(Newtonsoft.Json.Formatting.None));
                break;
            case "WcBattleRoyal.getInventory":
                Send(client, new JObject { { "cmd", cmd }, { "data", Backpack(UserOf(client), null) } });
                break;
            case "WcBattleRoyal.useBackpack":
                int userId = (int?)message["user_id"] ?? UserOf(client);
                JArray used = Backpack(userId, (int?)message["item_id"] ?? 0, (int?)message["amount"] ?? 0);
                SendToAll(new JObject { { "cmd", cmd }, { "data", used } }.ToString(Newtonsoft.Json.Formatting.None));
                break;
            case "WcBattleRoyal.attack":
                int target = (int?)message["target_id"] ?? 0, damage, hp;
                lock (brHp)
                {
                    hp = brHp.TryGetValue(target, out hp) ? hp : 100;
                    damage = System.Math.Min((int?)message["data"]?["damage"] ?? 0, hp);
                    brHp[target] = hp - damage;
                }
                var attack = new JArray(0, (int?)message["attacker_id"] ?? UserOf(client), (int?)message["item_id"] ?? 0, 0, target, -damage);
                SendToAll(new JObject { { "cmd", "WcAttack.attack" }, { "attack", attack } }.ToString(Newtonsoft.Json.Formatting.None));
                break;
        }
    }

    /// <summary>The room's vehicles where they stand, as getCarConfig answers them.</summary>
    private JArray Vehicles()
    {
        lock (battleRoyale)
        {
            if (vehiclePositions == null)
            {
                vehiclePositions = new Dictionary<string, string>();
                foreach (JObject vehicle in (battleRoyale["vehicles"] as JArray ?? new JArray()))
                {
                    vehiclePositions[(string)vehicle["item_id"]] = (string)vehicle["position"];
                }
            }
            var data = new JArray();
            foreach (var vehicle in vehiclePositions)
            {
                data.Add(new JObject { { "user_id", 0 }, { "item_id", vehicle.Key }, { "position", vehicle.Value } });
            }
            return data;
        }
    }

    /// <summary>The user's backpack entries: all of them (itemId null), or the one item after using amount of it.</summary>
    private JArray Backpack(int userId, int? itemId, int amount = 0)
    {
        lock (backpacks)
        {
            Dictionary<int, int> backpack;
            if (!backpacks.TryGetValue(userId, out backpack))
            {
                backpack = backpacks[userId] = new Dictionary<int, int>();
                foreach (JObject item in (battleRoyale["backpack"] as JArray ?? new JArray()))
                {
                    backpack[(int)item["item_id"]] = (int)item["amount"];
                }
            }
            var data = new JArray();
            foreach (var item in backpack)
            {
                if (itemId == null || item.Key == itemId)
                {
                    data.Add(new JObject { { "user_id", userId }, { "item_id", item.Key }, { "amount", item.Value } });
                }
            }
            if (itemId != null && backpack.ContainsKey(itemId.Value))
            {
                int left = System.Math.Max(0, backpack[itemId.Value] - amount);
                backpack[itemId.Value] = left;
                data[0]["amount"] = left;
            }
            return data;
        }
    }
}
