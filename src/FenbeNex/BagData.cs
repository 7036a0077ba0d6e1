using System.Collections.Generic;

namespace FenbeNex
{
    /// <summary>The backpack: the player's coins and items.</summary>
    public class BagData
    {
        public int coins;
        public List<BagItemData> inventory = new List<BagItemData>();
    }
}
