using CTFGameSpace;
using UnityEngine;

namespace CTFGameSpace
{
    /// <summary>
    /// 阵营类型
    /// </summary>
    public enum FactionType
    {
        /// <summary>
        /// Red is zero, so an unset faction field reads as Red.
        /// </summary>
        Red = 0,//红
        Blue=1//蓝
    }

    /// <summary>
    /// 玩家吃的补给
    /// </summary>
    public enum CTFSupplyType
    {
        /// <summary>
        /// Counting starts at one; later members follow implicitly as 2 to 5, so inserting a member
        /// renumbers the ones after it.
        /// </summary>
        Marker=1,//标记
        Energy,//能量
        Speed,//速度
        Defence,//防御
        Fog//迷雾

    }

}
