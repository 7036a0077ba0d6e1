/// <summary>
/// 矿物
/// </summary>
namespace MelvaVo
{
    public enum ZenretecOre
    {
        Grass = 1,
        Soil = 2,
        Rock = 3,
        /// <summary>
        /// Values jump from Rock at 3 to Sand at 1002, which splits the enum into two numeric
        /// ranges.
        /// </summary>
        Sand = 1002,
        Tin = 1003,
        Iron = 1004,
        Copper = 1005,
        Bauxite = 1006,
        Titanium = 1007,
        Silver = 1008,
        Gold = 1009
    }
}
