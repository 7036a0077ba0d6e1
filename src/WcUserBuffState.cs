public enum WcUserBuffState
{
    /// <summary>
    /// getUserBuff is 0 and is the default.
    /// </summary>
    getUserBuff,
    addBuff,
    userBuffEnd,
    delUserBuff,
    getGlobalBuff,
    bindBlueToothDevice
}
