public enum UserEventType
{
    /// <summary>
    /// The values are implicit from 0. RESET_POS is last at 5.
    /// </summary>
    USEREVENT_UPDATE_ME,
    USEREVENT_UPDATE_LEVEL,
    USEREVENT_UPDATE_XP,
    USEREVENT_UPDATE_ENERGY,
    USEREVENT_NETWORK_PING,
    RESET_POS
}
