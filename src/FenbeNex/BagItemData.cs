namespace FenbeNex
{
    /// <summary>One slot of the backpack or of a stall: the item, its amount and price.</summary>
    public class BagItemData
    {
        public int slot_id;
        public string item_id;
        public int amount;
        public int price;
        public string unique_id;
    }
}
