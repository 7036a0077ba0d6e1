using Avatar3D;
using CTFGameSpace;
using UnityEngine;

namespace CTFGameSpace
{
    /// <summary>
    /// 武器类型
    /// </summary>
    public enum WeaponType
    {
        /// <summary>
        /// None is zero, so an unset weapon applies no effect.
        /// </summary>
        None=0,//没有
        Swing=1,//甩动 ==随机将玩家甩动到地图上的空地方
        Blind =2,//花雨 ==视野受限
        Dizz=3,//眩晕==随机位置固定眩晕
        Push=4,//推动===随机位置固定推动到一个地方
        Silence =5,//沉默==沉默状态
        Poisoning=6,//中毒==中毒状态
        SlowDown=7,//减速===减速状态
        AreaDamage=8//中毒 ==块伤害状态 冰冻伤害
    }
}
