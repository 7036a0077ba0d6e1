using UnityEngine;

namespace MineGameQuestion
{
    /// <summary>
    /// 矿区游戏类型
    /// </summary>
    public enum MineGameType
    {
        /// <summary>
        /// non is zero; the rest count up from one in order, so Running_100 is 2 and LongJump is 8.
        /// </summary>
        non = 0, //非矿区游戏
        ski, //滑雪
        Running_100, //100米跑
        Running_400, //400米跑
        Running_800, //800米跑
        Running_1200, //1200米跑
        Hurdles_110, //跨栏
        HightJump, //跳高
        LongJump //跳远
    }
}
