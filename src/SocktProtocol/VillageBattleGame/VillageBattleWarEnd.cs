/*
 * warEnd message for one war id. challenger and attacked stay at their defaults.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleWarEnd : Cmd
	{
		public int challenger;
		public int attacked;
		public int war_id;
	    public VillageBattleWarEnd(int war_id)
	    {
	        cmd = "WcVillageBattle.warEnd";
	        this.war_id = war_id;
	    }
	}
}
