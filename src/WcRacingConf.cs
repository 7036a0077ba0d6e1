public enum WcRacingConf
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    getAvailableRoomList
}
