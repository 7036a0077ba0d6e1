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

    /// <summary>The last harvest pop-up, which the next one pushes along.</summary>
    private Harvest lastHarvest;

    /// <summary>Shows what the player got: the text, the item and the amount, with its pop-up in front of the player.</summary>
    public void Harvest(int itemId, string text, int amount)
    {
        Vector3 pos = CharacterControl.hasInstance && CharacterControl.Instance.me != null ? CharacterControl.Instance.me.transform.position : Vector3.zero;
        Harvest(itemId, pos, text, amount);
    }

    /// <summary>An item picked up at pos goes into the backpack.</summary>
    public void HarvestToBackpack(int itemId, Vector3 pos, string text, int amount)
    {
        int had;
        bag.TryGetValue(itemId, out had);
        bag[itemId] = had + amount;
        Harvest(itemId, pos, text, amount);
    }

    /// <summary>
    /// The tip (the item's name from the item table, else its id), and the harvest pop-up
    /// (Perfabs/UI/Harvest on the tips' canvas) for an item of the item table: it shows the item
    /// and the amount at pos and flies to the bag, which it then asks the server for.
    /// </summary>
    private void Harvest(int itemId, Vector3 pos, string text, int amount)
    {
        ItemManager.main.InitData(null);
        MelvaVo.ItemData item = ItemManager.main.GetItemDataById(itemId.ToString());
        PopupEx.ShowTips(this, text + " " + (item.IsNull ? itemId.ToString() : item.name) + " x" + amount);
        GameObject canvas = item.IsNull ? null : UIManager.Instance.GetCanvasGo("TipsLayer");
        GameObject go = canvas == null ? null : UIManager.Instance.LoadGameObject("Perfabs/UI/Harvest", canvas.transform);
        if (go == null)
        {
            return;
        }
        Harvest harvest = go.GetComponent<Harvest>();
        harvest.Init(lastHarvest, item, pos, text, amount, true);
        harvest.ShowHarvest(harvest.rectf.position, Vector3.zero);
        lastHarvest = harvest;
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
