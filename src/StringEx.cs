/// <summary>
/// String helpers called on the string itself.
/// </summary>
public static class StringEx
{
    /// <summary>An empty string for null (CommonTools.CheckStringIsNull).</summary>
    public static string CheckStringIsNull(this string value)
    {
        return CommonTools.CheckStringIsNull(value);
    }
}
