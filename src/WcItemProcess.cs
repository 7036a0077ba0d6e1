public enum WcItemProcess
{
    /// <summary>
    /// newItemPrice is 0 and is the default.
    /// </summary>
    newItemPrice,
    useItem1,
    removeItems
}
