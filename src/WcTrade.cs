public enum WcTrade
{
    /// <summary>
    /// requestNewTrade is 0 and is the default.
    /// </summary>
    requestNewTrade,
    startTrade,
    rejectTrade,
    cancelTrade,
    updateTrade,
    onReadyTrade,
    completeTrade,
    checkTrade
}
