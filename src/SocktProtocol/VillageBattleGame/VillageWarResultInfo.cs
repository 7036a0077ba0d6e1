/*
 * War result figures: duration, kills and gold for each side, spoils taken, protection, and the
 * coin and exp awarded, all as ints.
 */
using MessagePack;
using FenreLin.VillageBattle;

namespace SocktProtocol.VillageBattleGame
{
    [MessagePackObject(true)]
    public class VillageWarResultInfo : Cmd
    {
        public int war_duration;
        public int kill_attacker;
        public int kill_defender;
        public int gold_attacker;
        public int gold_defender;
        public int take_spoil;
        public int protection;

        public int coin;
        public int exp;
    }
}
