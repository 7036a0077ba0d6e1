/// <summary>An item and its amount in a multiplayer match (a chest's, or one used).</summary>
public class ChestItemInMultiPlayerGameInstance
{
    public int item_id;
    public int amount;
}
