using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's shop and backpack: the amount of each item in the backpack, and the tips that
/// show what the player got.
/// </summary>
public partial class Shop3DManager : SingletonBehaviour<Shop3DManager>
{
    /// <summary>The backpack: item id to amount.</summary>
    public readonly Dictionary<int, int> bag = new Dictionary<int, int>();

    /// <summary>Shows what the player got: the text, the item and the amount.</summary>
    public void Harvest(int itemId, string text, int amount)
    {
        PopupEx.ShowTips(this, text + " " + itemId + " x" + amount);
    }

    /// <summary>An item picked up at pos goes into the backpack.</summary>
    public void HarvestToBackpack(int itemId, Vector3 pos, string text, int amount)
    {
        int had;
        bag.TryGetValue(itemId, out had);
        bag[itemId] = had + amount;
        Harvest(itemId, text, amount);
    }

    /// <summary>Asks the server for the backpack's items.</summary>
    public void GetBagData()
    {
        SocketManager.Instance.SendNetworkMessage(new RequestBagData(UserManager.current.ID, 0, new List<string>(), 0, 0));
    }

    /// <summary>The icon of an item (Resources "Icons/Items/&lt;id&gt;").</summary>
    public Sprite GetIconByItemID(string itemId)
    {
        return UIManager.Instance.GetIcon("Items/" + itemId);
    }
}
