/*
 * Bit flags choosing filter managers; All is its own bit, not the others combined.
 */
namespace Crosstales.BadWord
{
    /// <summary>
    /// 过滤管理器掩码
    /// </summary>
    [System.Flags]
    public enum ManagerMask
    {
        None = 0,
        All = 1,
        BadWord = 2,
        Domain = 4,
        Capitalization = 8,
        Punctuation = 16
    }
}
