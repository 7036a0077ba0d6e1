public enum WcFactory
{
    /// <summary>
    /// getPaintTime is 0 and is the default.
    /// </summary>
    getPaintTime,
    useMachine,
    paintingItem,
    checkProductStatus
}
