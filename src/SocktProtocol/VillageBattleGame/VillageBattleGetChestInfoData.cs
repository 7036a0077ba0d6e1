/*
 * Asks for a chest's amount by chest_id. item_id and now_amount stay zero until assigned.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleGetChestInfoData : Cmd
	{
		public int chest_id;
		public int item_id;
		public int now_amount;

	    public VillageBattleGetChestInfoData(int chest_id)
	    {
	        cmd = "WcVillageBattle.getChestAmount";
	        this.chest_id = chest_id;
	    }
	}
}
