namespace Quest
{
    /// <summary>
    /// The goods put in a stall, as the putItemInStallStand event carries them.
    /// </summary>
    public class QuestStallGoodsItemData
    {
        public int itemId;
        public int amount;
    }
}
