public enum WcWorldSystemMessage
{
    /// <summary>
    /// getUnreadSpoil is 0, which is the same number as WcUserGet.getUnreadSpoil is not.
    /// </summary>
    getUnreadSpoil,
    UserCheckProductStatus
}
