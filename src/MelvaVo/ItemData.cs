namespace MelvaVo
{
    /// <summary>
    /// One item of the item table (Resources "Config/ItemConfig"); the default value is no item.
    /// </summary>
    public struct ItemData
    {
        public string id;
        public string name;
        public string plural;
        public ItemKind kind;
        public ItemColor color;
        public int level;
        public int price_buy;
        public int price_sell;

        public bool IsNull
        {
            get { return string.IsNullOrEmpty(id); }
        }

        /// <summary>The category of the kind: kinds go in blocks of 10000.</summary>
        public ItemType GetItemType()
        {
            return (ItemType)((int)kind / 10000);
        }

        /// <summary>Makes this no item.</summary>
        public void clear()
        {
            this = default(ItemData);
        }

        /// <summary>The item's icon under Resources.</summary>
        public string GetIconPath()
        {
            return "ItemIcon/" + id;
        }
    }
}
