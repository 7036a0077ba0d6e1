public enum WcUserQuickBar
{
    /// <summary>
    /// getQuickBar is 0 and is the default.
    /// </summary>
    getQuickBar,
    initialQuickBar,
    exchangeQuickBar
}
