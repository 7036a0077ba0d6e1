/*
 * Request to move to the defending side. The constructor sets only attacked and the
 * transferToDefend command. The war, chest and x, y, z fields stay at their defaults until
 * assigned.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class TransferToDefend : Cmd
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

		public TransferToDefend(int attacked)
		{
			this.attacked = attacked;
			this.cmd = "WcVillageBattle.transferToDefend";
		}
	}
}
