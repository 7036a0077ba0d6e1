public enum WcBuyDressUp
{
    /// <summary>
    /// getUserDress is 0 and is the default.
    /// </summary>
    getUserDress,
    buyDress
}
