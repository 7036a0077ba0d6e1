/*
 * Item kind codes grouped by numeric range. The first group runs from 0 to 4, then groups start at
 * 10000, 20000, 30000, 40000, 50000, 60000 and 80000. All is -1 and sits outside every group.
 */
namespace MelvaVo
{
    /// <summary>
    /// 所有种类
    /// </summary>
    public enum ItemKind
    {
        All = -1,

        Paint = 0,
        Model = 1,
        Stall = 2, //摊位
        Unsale = 3, //不可卖
        BattleRoyaleBackpack = 4, //大逃杀背囊

        Seed = 10000,
        Crop = 10001,
        Juice = 10002,

        Block = 20000,

        Ingot = 30000,

        Bike = 40000,
        /// <summary>
        /// 40001 is unused, so Scooter follows Bike with a gap.
        /// </summary>
        Scooter = 40002,
        Skateboard = 40003,
        Buggy = 40004,

        Gokart = 40005,
        AWD = 40006,
        SmallCar = 40007,
        PogoStick = 40008,
        SoloWheel = 40009,
        TwoWheels = 40010,
        Unicycle = 40011,
        FidgetSpinner = 40012,
        Cylinder = 40013,

        Pick = 50000,
        Part = 50001,
        Net = 50002,
        Helmet = 50003,
        Battery = 50004,

        Exp  = 60000,
        Coin = 60001,
        Integral = 60002,

        /// <summary>
        /// Six kinds numbered consecutively from 80000 to 80005.
        /// </summary>
        part00 = 80000,
        part01 = 80001,
        part02 = 80002,
        part03 = 80003,
        part04 = 80004,
        part05 = 80005,
    }
}
