namespace Quest
{
    /// <summary>Goods put on a stall's shelf: the item and the shelf's amount, told to the stall quests.</summary>
    public class QuestStallGoodsItemData
    {
        public string itemId;
        public int amount;
    }
}
