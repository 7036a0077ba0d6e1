/// <summary>
/// The player's shop and backpack.
/// </summary>
public class Shop3DManager : SingletonBehaviour<Shop3DManager>
{
    /// <summary>Shows what the player got: the text, the item and the amount.</summary>
    public void Harvest(int itemId, string text, int amount)
    {
        PopupEx.ShowTips(this, text + " " + itemId + " x" + amount);
    }
}
