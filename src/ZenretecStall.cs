using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panel of the user's own stall: the goods on it by slot, each row "slot, item id, amount,
/// coins, unique id", as the stall's updates and sales give them.
/// </summary>
public class ZenretecStall : MonoBehaviour
{
    public static ZenretecStall Instance;

    public static bool IsOpen
    {
        get { return Instance != null && Instance.gameObject.activeInHierarchy; }
    }

    public int modelId;
    public readonly SortedDictionary<string, string[]> goods = new SortedDictionary<string, string[]>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>stock: the stall's rows (each "slot,item,amount,coins,unique id"), or with sold one row's fields after a sale.</summary>
    public void UpdateStall(string[] stock, int modelId, int userId, bool sold = false)
    {
        this.modelId = modelId;
        StallGoods.Update(goods, stock, sold);
    }

    /// <summary>Closes the panel when it shows that stall.</summary>
    public void ClosePanel(int modelId)
    {
        if (this.modelId == modelId)
        {
            Destroy(gameObject);
        }
    }
}

/// <summary>The goods of a stall's panel, by slot, from the stall's updates.</summary>
public static class StallGoods
{
    public static void Update(SortedDictionary<string, string[]> goods, string[] stock, bool sold)
    {
        if (sold)
        {
            goods[stock[0]] = stock;
            return;
        }
        goods.Clear();
        foreach (string row in stock)
        {
            string[] fields = row.Split(',');
            goods[fields[0]] = fields;
        }
    }
}
