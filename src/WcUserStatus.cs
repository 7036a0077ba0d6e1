public enum WcUserStatus
{
    /// <summary>
    /// notifyOppositeBusyNow is 0 and is the default.
    /// </summary>
    notifyOppositeBusyNow,
    notifyActionExpression
}
