public enum WcCTFBuffState
{
    /// <summary>
    /// addBuff is 0 and is the default.
    /// </summary>
    addBuff,
    nextBuffCreate,
    userBuffEnd,
    buffCreate,
    buffLose,
    newAddBuff
}
