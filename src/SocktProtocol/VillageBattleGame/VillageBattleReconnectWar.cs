/*
 * reconnectWar message holding a user's war data: both sides, end time, chest and item totals,
 * count taken, attack status and resurrection value. The constructor sets only the command.
 */
using MessagePack;


namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleReconnectWar : Cmd
	{
		public int user_id;
		public int challenger;
		public int attacked;
		public double war_end_time;
		public int chest_total;
		public int item_total;
		public int user_take;
		public int attack_status;
	    public int user_resurrection;

	    public VillageBattleReconnectWar()
	    {
	        cmd = "WcVillageBattle.reconnectWar";
	    }
	}
}
