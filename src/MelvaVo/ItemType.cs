/*
 * Broad item categories, from Other at 0 to Garage at 8, with All at -1.
 */
namespace MelvaVo
{
    /// <summary>
    /// 所有种类
    /// </summary>
    public enum ItemType
    {
        All = -1,

        Other = 0,
        Food = 1,
        Ore = 2,
        Ingot = 3,
        Vehicle = 4,
        Product = 5,
        PlayerAtt = 6,
        Net = 7,
        Garage = 8,
    }
}
