namespace FenreLin.VillageBattle
{
    public enum VBPlayerState
    {
        /// <summary>
        /// defender and aggressor have the same values as in VillageState.
        /// </summary>
        defender = 0, //守方
        aggressor = 1, //攻方
        defenderRobot = 2, //机器人 Tag: VB
    }
}
