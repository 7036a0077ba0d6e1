using UnityEngine;

namespace Garage
{
    /// <summary>
    /// 汽车配件枚举
    /// </summary>
    public enum GarageEnum
    {
        //悬挂
        suspend,
        //刹车
        brake,
        //发动机
        engine,
        //变速箱
        gearbox,
        //涡轮
        turbo,
        //氮气
        nitro
    }
}
