/*
 * Fight-list request for one war, sending war_id and attack_status. It uses the same
 * updateFightList command string as GetVillageBattlePlayerInfo.
 */
using MessagePack;
using FenreLin.VillageBattle;

namespace SocktProtocol.VillageBattleGame
{
    [MessagePackObject(true)]
    public class RequestInitPlayerLs : Cmd
    {
        public int war_id;
        public int attack_status;

        public RequestInitPlayerLs(int id, int attack_status)
        {
            cmd = "WcVillageBattle.updateFightList";
            war_id = id;
            this.attack_status = attack_status;
        }
    }
}
