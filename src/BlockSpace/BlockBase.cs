using LuaInterface;
using SocktProtocol;
using UnityEngine;
namespace BlockSpace
{
    /// <summary>
    /// Air is zero, so a default-initialised block value reads as empty space.
    /// </summary>
    public enum BlockBase
    {
        Air = 0,
        Grass = 1, // 是草地
        Soil = 2,  // 是土
        Rock = 3,  // 是岩石
        Water = 4, // 是水
        Snow = 5,  // 是雪
        Ice = 6,   // 是冰川
        Gobi = 7,  // 是戈壁
        Desert = 8, // 是沙漠
        VillageOre = 9, // 是抽水机
        GrassModel = 10 // 是小的草地
    }

    /// <summary>
    /// The four horizontal faces come first, so values below 4 are horizontal and 4 and 5 are
    /// vertical.
    /// </summary>
    public enum BlockDirection
    {
        north = 0,
        east = 1,
        south = 2,
        west = 3,
        up = 4,
        down = 5
    }

    /// <summary>
    ///  矿层类型
    /// </summary>
    public enum BlockMixture
    {
        /// <summary>
        /// Zero means no ore layer, so a default value carries no mixture.
        /// </summary>
        No = 0,//没有矿层
        Model = 1,//是模型不能更改
        Sand = 2,//是沙矿
        Tin = 3,//是锡矿
        Iron = 4,//是铁矿
        Copper = 5,//是铜矿
        Bauxite = 6,//是铝土矿
        Titanium = 7,//是钛矿
        Silver = 8,//白银
        Gold = 9,//黄金

    }



}
