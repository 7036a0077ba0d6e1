using System.Collections.Generic;
using FenbeNex;
using MelvaVo;

namespace ZenretecStaticData
{
    /// <summary>
    /// One NPC shop: its icon, description and seller's name, the item kinds it deals in and the
    /// ids of the goods it sells.
    /// </summary>
    public class Shop3DData
    {
        public string icon;
        public string desc;
        public string name;
        public bool isSplitKind;
        public List<ItemKind> typeList = new List<ItemKind>();
        public List<string> shopItems = new List<string>();
        public ShopNpcType shopNpcType;

        /// <summary>True when the shop sells nothing.</summary>
        public bool IsNll
        {
            get { return shopItems == null || shopItems.Count == 0; }
        }

        /// <summary>The goods of one kind.</summary>
        public List<string> shopItemsByKind(ItemKind kind)
        {
            List<string> items = new List<string>();
            foreach (string id in shopItems)
            {
                if (ItemManager.main.GetItemDataById(id).kind == kind)
                {
                    items.Add(id);
                }
            }
            return items;
        }
    }
}
