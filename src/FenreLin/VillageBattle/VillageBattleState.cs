namespace FenreLin.VillageBattle
{
    /// <summary>
    /// 村落战场景状态
    /// </summary>
    public enum VillageBattleState
    {
        /// <summary>
        /// non is 0, the default state.
        /// </summary>
        non = 0, //没有状态
        ready = 1, //准备状态
        gameStart = 2, //游戏开始
    }
}
