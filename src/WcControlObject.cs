public enum WcControlObject
{
    /// <summary>
    /// useObject is 0 and is the default.
    /// </summary>
    useObject,
    updateObjectPos,
    leaveObject
}
