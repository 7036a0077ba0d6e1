public enum WcItemInventory
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    updateItems
}
