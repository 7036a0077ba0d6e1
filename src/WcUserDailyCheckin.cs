public enum WcUserDailyCheckin
{
    /// <summary>
    /// checkin is 0 and is the default.
    /// </summary>
    checkin,
    receiveReward
}
