public enum UICommonType
{
    /// <summary>
    /// Text is 0 and is the default.
    /// </summary>
    Text,
    Image
}
