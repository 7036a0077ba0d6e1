using System.Collections.Generic;
using SocktProtocol.BattleRoyale;
using UnityEngine;

/// <summary>
/// The match backpacks of the room's players: filled from the server's list
/// (WcBattleRoyal.getInventory, asked once registered), and an item used through the server
/// (WcBattleRoyal.useBackpack), whose answer is the changed entries.
/// </summary>
public class BattleRoyaleBackPackManager : SingletonBehaviour<BattleRoyaleBackPackManager>
{
    private readonly Dictionary<long, BRBackpackItem> items = new Dictionary<long, BRBackpackItem>();
    private int roomId;

    /// <summary>Listens to the room's backpacks and asks for them.</summary>
    public void RegisterBackPackFunction(int roomId)
    {
        this.roomId = roomId;
        SocketManager.Instance.RegisterMsgCallBack(WcBattleRoyal.useBackpack, OnBackpackList);
        SocketManager.Instance.SendNetworkMessage(new UseItemInBackpack(roomId), WcBattleRoyal.getInventory, OnBackpackList);
    }

    protected override void OnDestroy()
    {
        if (SocketManager.HasInstance)
        {
            SocketManager.Instance.UnRegisterMessageHandler(WcBattleRoyal.useBackpack);
            SocketManager.Instance.UnRegisterMessageHandler(WcBattleRoyal.getInventory);
        }
        base.OnDestroy();
    }

    private bool OnBackpackList(MsgObject msg)
    {
        BRBackpackList list = msg.ReadObject<BRBackpackList>();
        if (list != null && list.data != null)
        {
            foreach (BRBackpackItem item in list.data)
            {
                items[Key(item.item_id, item.user_id)] = item;
            }
        }
        return true;
    }

    private static long Key(int itemId, int userId)
    {
        return ((long)userId << 32) | (uint)itemId;
    }

    /// <summary>The user's entry of the item in the match backpack, or null.</summary>
    public BRBackpackItem GetBackpackDataByItemId(int itemId, int userId)
    {
        BRBackpackItem item;
        items.TryGetValue(Key(itemId, userId), out item);
        return item;
    }

    /// <summary>Asks the server to use an amount of the user's item.</summary>
    public void RequestUseItemInBackpackToServer(int itemId, int amount, int userId)
    {
        UseItemInBackpack msg = new UseItemInBackpack(roomId) { item_id = itemId, amount = amount, user_id = userId };
        SocketManager.Instance.SendNetworkMessage(msg, WcBattleRoyal.useBackpack);
        Debug.Log("[BattleRoyaleBackPackManager.RequestUseItemInBackpackToServer] " + userId + " uses " + amount + " of " + itemId);
    }
}
