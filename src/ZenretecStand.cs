using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panel of another user's stall, where the user buys: its goods by slot, each row "slot, item
/// id, amount, coins, unique id", as the stall's updates and sales give them.
/// </summary>
public class ZenretecStand : MonoBehaviour
{
    public static ZenretecStand Instance;

    public static bool IsOpen
    {
        get { return Instance != null && Instance.gameObject.activeInHierarchy; }
    }

    public int modelId;
    public int ownerId;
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

    public void UpdateStall(string[] stock, int modelId, int userId, bool sold = false)
    {
        this.modelId = modelId;
        if (!sold)
        {
            ownerId = userId;
        }
        StallGoods.Update(goods, stock, sold);
    }

    public void ClosePanel(int modelId)
    {
        if (this.modelId == modelId)
        {
            Destroy(gameObject);
        }
    }
}
