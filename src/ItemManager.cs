using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The game's items: the item table (Resources "Config/ItemConfig", {"data": [items]})
/// by item id, and the garage's car part modifiers by name.
/// </summary>
public class ItemManager : SingletonBehaviour<ItemManager>
{
    private const string itemConfigPath = "Config/ItemConfig";

    private Dictionary<string, JObject> items;

    public Dictionary<string, CarPartModify> carPartmodify = new Dictionary<string, CarPartModify>();

    /// <summary>Replaces the modifiers of the parts named in the list.</summary>
    public void InitPartModify(List<CarPartModify> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (CarPartModify modify in list)
        {
            if (modify != null && modify.name != null)
            {
                carPartmodify[modify.name] = modify;
            }
        }
    }

    /// <summary>Reads the item table the first time, then calls back; a missing table leaves no items.</summary>
    public void InitData(Action callback)
    {
        if (items == null)
        {
            items = new Dictionary<string, JObject>();
            TextAsset text = ResourceManager.Load<TextAsset>(itemConfigPath);
            JObject config = text == null ? null : JObject.Parse(text.text);
            if (config != null)
            {
                JArray data = config["data"] as JArray;
                if (data != null)
                {
                    foreach (JObject item in data.OfType<JObject>())
                    {
                        items[(string)item["id"] ?? ""] = item;
                    }
                }
            }
            Debug.Log("[ItemManager.InitData] items: " + items.Count);
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>The item of that kind, colour and level in the item table; no item when there is none.</summary>
    public MelvaVo.ItemData GetItemData(MelvaVo.ItemKind kind, MelvaVo.ItemColor color, int level)
    {
        if (items != null)
        {
            foreach (JObject item in items.Values)
            {
                if ((string)item["kind"] == kind.ToString() && (string)item["color"] == color.ToString() && (int?)item["level"] == level)
                {
                    return ToItemData(item);
                }
            }
        }
        return default(MelvaVo.ItemData);
    }

    /// <summary>The first item of that kind (and level; -1 any level) in the item table, whatever its colour; no item when there is none.</summary>
    public MelvaVo.ItemData GetItemDataIdByKindDefuatColor(MelvaVo.ItemKind kind, int level)
    {
        if (items != null)
        {
            foreach (JObject item in items.Values)
            {
                if ((string)item["kind"] == kind.ToString() && (level == -1 || (int?)item["level"] == level))
                {
                    return ToItemData(item);
                }
            }
        }
        return default(MelvaVo.ItemData);
    }

    /// <summary>An item's name for number of it: the plural for any number but one when plural is asked for and the item has one.</summary>
    public static string GetItemName(string name, string plural, int number, bool usePlural)
    {
        return usePlural && number != 1 && !string.IsNullOrEmpty(plural) ? plural : name;
    }

    /// <summary>
    /// Takes one item of that kind, colour and level from the backpack (add: puts one in); the
    /// callback hears whether there was one to take.
    /// </summary>
    public void UseItem(bool add, MelvaVo.ItemKind kind, Action<bool> callback, MelvaVo.ItemColor color, int level)
    {
        MelvaVo.ItemData item = GetItemData(kind, color, level);
        int id = 0, had = 0;
        bool done = !item.IsNull && int.TryParse(item.id, out id) && Shop3DManager.hasInstance;
        if (done)
        {
            Shop3DManager.Instance.bag.TryGetValue(id, out had);
            done = add || had > 0;
            if (done)
            {
                Shop3DManager.Instance.bag[id] = had + (add ? 1 : -1);
            }
        }
        if (callback != null)
        {
            callback(done);
        }
    }

    /// <summary>The goods (item) id of a reward: a reward's id is its item's id, whatever its type.</summary>
    public static string GetGoodsId(int rewardId, int rewardType)
    {
        return rewardId.ToString();
    }

    /// <summary>The item of that id in the item table; no item when there is none.</summary>
    public MelvaVo.ItemData GetItemDataById(string id)
    {
        JObject item;
        if (items != null && id != null && items.TryGetValue(id, out item))
        {
            return ToItemData(item);
        }
        return default(MelvaVo.ItemData);
    }

    private static MelvaVo.ItemData ToItemData(JObject item)
    {
        MelvaVo.ItemData data = new MelvaVo.ItemData { id = (string)item["id"], name = (string)item["name"], plural = (string)item["plural"], level = (int?)item["level"] ?? 0 };
        Enum.TryParse((string)item["kind"], out data.kind);
        Enum.TryParse((string)item["color"], out data.color);
        data.price_buy = (int?)item["price_buy"] ?? 0;
        data.price_sell = (int?)item["price_sell"] ?? 0;
        return data;
    }
}
