namespace FenreLin.BattleRoyale
{
    public enum BRLockTargetType
    {
        /// <summary>
        /// Values are explicit from 0.
        /// </summary>
        TeamMate = 0,//队友
        Enemy = 1,//敌人
        Vehicle = 2,//载具
        Chest = 3,//宝箱
        Pirate = 4,//怪兽
    }
}
