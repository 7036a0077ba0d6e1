/*
 * openChest request for one chest. state and user_open stay zero until assigned.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleOpenChestCheck : Cmd
	{
		public int chest_id;
		public int state;
		public int user_open;

	    public VillageBattleOpenChestCheck(int chest_id)
	    {
	        this.chest_id = chest_id;
            cmd = "WcVillageBattle.openChest";
	    }
	}
}
