public enum WcVendor
{
    /// <summary>
    /// existVendor is 0. existVendor1 is a separate member.
    /// </summary>
    existVendor,
    existVendor1,
    addVendor,
    removeVendor,
    getStock1,
    updateStock1,
    buy
}
