/*
 * Flags where Simple is 0, no bits; Reflective plus Refractive gives 3.
 */
namespace LPWAsset
{
    [System.Flags]
    public enum WaterMode
    {
        Simple = 0,
        Reflective = 1,
        Refractive = 2
    }
}
