/*
 * War-begin message. The parameterless constructor sets only the warBegin command and leaves every
 * war field at its default.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleGameStart : Cmd
	{
		public int challenger;
		public int attacked;
		public int is_challenger;
		public int war_id;
		public double war_end_time;
		public string attacked_village_name;

	    public VillageBattleGameStart()
	    {
	        cmd = "WcVillageBattle.warBegin";
	    }
	}
}
