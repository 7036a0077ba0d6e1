using FenbeNex;
using UnityEngine;

/// <summary>One goods slot of a player's stall: the backpack item on its shelf.</summary>
public class StoreGoodsItem : MonoBehaviour
{
    public BagItemData BagItemData;
}
