/*
 * quitGame message naming the challenger, the attacked side and the war. The constructor sets only
 * the command.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
    [MessagePackObject(true)]
    public class VillageBattleQuitGame : Cmd
    {
        public int challenger;
        public int attacked;
        public int war_id;

        public VillageBattleQuitGame()
        {
            cmd = "WcVillageBattle.quitGame";
        }
    }
}
