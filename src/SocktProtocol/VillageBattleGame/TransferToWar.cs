/*
 * Request to move to the war spot, with the same fields as TransferToDefend. The constructor sets
 * only challenger and the transferToWarSpot command, and every other field keeps its default.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class TransferToWar : Cmd
	{
		public int war_id;
		public int challenger;
		public int attacked;
		public int state;
		public int user_resurrection;
		public double war_end_time;
		public int chest_total;
		public int total_take;
		public int user_take;
		public float x;
		public float y;
		public float z;
		public int fighter_amount;

		public TransferToWar(int villageId)
		{
			this.challenger = villageId;
			this.cmd = "WcVillageBattle.transferToWarSpot";
		}
	}
}
