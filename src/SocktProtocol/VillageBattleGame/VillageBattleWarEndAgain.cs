/*
 * clientEndWar message for one war id. It adds a code field that the constructor leaves at 0.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleWarEndAgain : Cmd
	{
		public int challenger;
		public int attacked;
		public int war_id;
        public int code;

	    public VillageBattleWarEndAgain(int war_id)
	    {
	        cmd = "WcVillageBattle.clientEndWar";
	        this.war_id = war_id;
	    }
	}
}
