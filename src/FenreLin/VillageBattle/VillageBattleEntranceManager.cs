namespace FenreLin.VillageBattle
{
    /// <summary>The village battle's entrance: the state of the battle's activity.</summary>
    public class VillageBattleEntranceManager : SingletonBehaviour<VillageBattleEntranceManager>
    {
        public enum VBActivityState
        {
            None = 0
        }

        public VBActivityState GameState = VBActivityState.None;
    }
}
