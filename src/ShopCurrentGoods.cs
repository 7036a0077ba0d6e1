using System;
using UnityEngine;

/// <summary>One row of a shop's goods: its ShopGoods cells show the row's items, the rest are hidden.</summary>
public class ShopCurrentGoods : MonoBehaviour
{
    public void UpdateArray(string[] itemIds, Action<string, int> clickCallback, bool onSellPanel)
    {
        ShopGoods[] cells = GetComponentsInChildren<ShopGoods>(true);
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].gameObject.SetActive(i < itemIds.Length);
            if (i < itemIds.Length)
            {
                cells[i].Init(itemIds[i], clickCallback, onSellPanel);
            }
        }
    }
}
