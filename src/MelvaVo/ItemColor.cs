/*
 * Color identifiers with explicit six-digit values. The sequence jumps from 220044 to 220049, so
 * the values are not contiguous.
 */
namespace MelvaVo
{
    /// <summary>
    /// 所有颜色
    /// </summary>
    public enum ItemColor
    {
        Red = 220041,
        Green = 220042,
        Blue = 220043,
        Yellow = 220044,
        Skyblue = 220049,
        Orange = 220050,
        Rose = 220051,
        Purple = 220052,
        White = 220053,
        Gray = 220054,
        Black = 220055,
    }
}
