public enum WcUserGet
{
    /// <summary>
    /// collectItem is 0 and is the default.
    /// </summary>
    collectItem,
    getUnreadSpoil,
    collectNew1
}
