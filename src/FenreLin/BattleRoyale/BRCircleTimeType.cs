namespace FenreLin.BattleRoyale
{
    public enum BRCircleTimeType
    {
        /// <summary>
        /// nomal is -1, a state apart from the timed phases that run 0 to 4.
        /// </summary>
        nomal = -1,//无状态
        ready = 0,//游戏开始，自由时间已过，距离下一次缩圈
        freetime = 1,//自由时间什么都不进行。如果玩家是首次进入房间区分一个自由时间和第一次缩圈时间
        waitShrinkage = 2,//距离下一次缩圈
        shrinkage = 3,//正在缩圈
        battle = 4,//缩圈结束，游戏进行中
    }
}
