using System;

namespace FenreLin.VillageBattle
{
    /// <summary>
    /// 村落战玩家状态
    /// </summary>
    [Serializable]
    public enum VillageState
    {
        /// <summary>
        /// non is -1, so the default value 0 means defender.
        /// </summary>
        non = -1,
        defender = 0, //守方
        aggressor = 1 //攻方
    }
}
