public enum SerialType
{
    /// <summary>
    /// NONE is 0, so an unset SerialType field reads as NONE.
    /// </summary>
    NONE,
    JSON,
    MessagePack,
    Analy
}
