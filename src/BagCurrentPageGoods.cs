using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One row of the backpack in a shop: each cell's text shows an item's name and amount, the rest are hidden.</summary>
public class BagCurrentPageGoods : MonoBehaviour
{
    public void UpdateArray(BagItemData[] items)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform cell = transform.GetChild(i);
            cell.gameObject.SetActive(i < items.Length);
            if (i < items.Length)
            {
                cell.GetComponentInChildren<Text>().text = ItemManager.main.GetItemDataById(items[i].item_id).name + " x" + items[i].amount;
            }
        }
    }
}
