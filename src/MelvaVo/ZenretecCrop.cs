/*
 * Crop identifiers numbered 1 to 10 with no zero member, so default(ZenretecCrop) names no crop.
 */
namespace MelvaVo
{
    /// <summary>
    /// 作物
    /// </summary>
    public enum ZenretecCrop
    {
        Carrot = 1,
        Watermelon = 2,
        Strawberry = 3,
        Pitaya = 4,
        Banana = 5,
        Blueberry = 6,
        Cucumber = 7,
        Apple = 8,
        Orange = 9,
        Blackberry = 10,
    }
}
