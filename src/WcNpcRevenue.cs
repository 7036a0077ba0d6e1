public enum WcNpcRevenue
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    readInformation
}
