/*
 * villageWarring message with a sign_fight value and a list of VillageTeamData that starts empty
 * instead of null.
 */
using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleLoginTips : Cmd
	{
		public int sign_fight;
        public List<VillageTeamData> village = new List<VillageTeamData>();

        public VillageBattleLoginTips()
	    {
	        cmd = "WcVillageBattle.villageWarring";
	    }
	}
}
