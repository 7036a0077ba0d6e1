/*
 * Declare-war message for a village battle. The constructor sets only the command, challenger and
 * attacked. The names, state, start time and list of VillageTeamData entries stay at their
 * defaults until assigned.
 */
using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class JoinVillageBattleData : Cmd
	{
		public int challenger;
		/// <summary>
		/// Starts empty rather than null.
		/// </summary>
		public List<VillageTeamData> village_list = new List<VillageTeamData>();
		public string leader_name;
		public string attacked_name;
		public int attacked;
		public int state;
		public int is_defend;
		public double start_time;


		public JoinVillageBattleData(int challenger, int attacked)
		{
			this.cmd = "WcVillageBattle.declareWar";
			this.challenger = challenger;
			this.attacked = attacked;
		}
	}

	[MessagePackObject(true)]
	public class VillageTeamData
	{
		public int war_id;
		public int challenger;
		public string village_name;
		public int war_state;
		public int attacked;
		public string attacked_village_name;
		public double war_end_time;
	}
}
