public enum UdpMsgType
{
    /// <summary>
    /// -1 is outside the positive message ranges used below.
    /// </summary>
    C2C_CLOSE_UDPTHREAD = -1,
    C2S_CHNAGEL_POSITION = 100,
    S2C_UPDATE_POSITION = 101,
    /// <summary>
    /// WcUserPos_move1 is MSG_BASE_ID + 1, which is 4194304 + 1 = 4194305.
    /// </summary>
    MSG_BASE_ID = 4194304,
    WcUserPos_move1 = 4194305
}
