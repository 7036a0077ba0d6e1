public enum WcGame
{
    /// <summary>
    /// onObject is 0 and is the default.
    /// </summary>
    onObject,
    startMultiGame,
    leaveMultiGame,
    getGameStatus,
    leave
}
