using System;
using System.Collections.Generic;
using FenbeNex;
using MelvaVo;
using UnityEngine;

/// <summary>
/// The shop's part of Shop3DManager: the backpack as the server last sent it (coins and items),
/// the purchases, and the events the shop window listens to.
/// </summary>
public partial class Shop3DManager
{
    private const string bagDataCmd = "WcUserItemTrade.getInventoryByTime2";

    /// <summary>The backpack as the server last sent it.</summary>
    public static BagData BagData = new BagData();

    /// <summary>Closes the shop window.</summary>
    public event Action closeShopPlane;

    /// <summary>The backpack has come from the server.</summary>
    public event Action<object> updateBagAll;

    void Awake()
    {
        SocketManager.Instance.RegisterMsgCallBack<BagData>(bagDataCmd, OnBagData);
    }

    /// <summary>The backpack's items by their kind (from the item table).</summary>
    public static Dictionary<ItemKind, List<BagItemData>> GetBagDataList()
    {
        Dictionary<ItemKind, List<BagItemData>> list = new Dictionary<ItemKind, List<BagItemData>>();
        foreach (BagItemData item in BagData.inventory)
        {
            ItemKind kind = ItemManager.main.GetItemDataById(item.item_id).kind;
            if (!list.ContainsKey(kind))
            {
                list[kind] = new List<BagItemData>();
            }
            list[kind].Add(item);
        }
        return list;
    }

    /// <summary>The amount of an item in the backpack.</summary>
    public static int GetItemAmount(string itemId)
    {
        int amount = 0;
        foreach (BagItemData item in BagData.inventory)
        {
            if (item.item_id == itemId)
            {
                amount += item.amount;
            }
        }
        return amount;
    }

    /// <summary>Buys amount of the item from a shop of npcType; the backpack is asked for again after the reply.</summary>
    public void BuyItems(ItemData item, int amount, int npcType)
    {
        SocketManager.Instance.SendNetworkMessage(new StoreGoodTrade(null, int.Parse(item.id), amount, "0", npcType), WcUserTrade.buy, OnBuy);
    }

    private bool OnBuy(MsgObject msg)
    {
        StoreGoodBack back = msg.ReadObject<StoreGoodBack>();
        if (back != null && !string.IsNullOrEmpty(back.error))
        {
            PopupEx.ShowTips(this, back.error);
        }
        GetBagData();
        return true;
    }

    private bool OnBagData(MsgObject msg)
    {
        BagData bag = msg.ReadObject<BagData>();
        if (bag != null)
        {
            BagData = bag;
            if (updateBagAll != null)
            {
                updateBagAll(bag);
            }
        }
        return true;
    }
}
