public enum WcNpcControl
{
    /// <summary>
    /// cancelControl is 0 and is the default.
    /// </summary>
    cancelControl,
    haveNpcControl,
    throwNpc,
    getNpcInfo,
    createNpc1,
    npcMove1,
    killedNpc,
    haveNpcRevive,
    resetNpc,
    forbidden,
    getNPCPosition
}
