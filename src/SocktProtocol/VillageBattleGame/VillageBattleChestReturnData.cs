/*
 * Chest message holding a chest id and its current amount, created with the chestZeroToOne
 * command.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleChestReturnData : Cmd
	{
        public int chest_id;
		public int now_amount;

	    public VillageBattleChestReturnData()
	    {
	        cmd = "WcVillageBattle.chestZeroToOne";
	    }
    }
}
