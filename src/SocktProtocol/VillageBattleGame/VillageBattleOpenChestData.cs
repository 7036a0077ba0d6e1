/*
 * finishChest message for one chest, holding both a state field and a separate status field.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleOpenChestData : Cmd
	{
		public int chest_id;
		public int state;
		public int user_open;
		public int amount;
		public int item_id;
		public int status;
		public int item_sign;
		public string user_name;
		public int user_take;

	    /// <summary>
	    /// item_sign defaults to 0 when it is left out. The constructor does not set amount,
	    /// item_id, user_name or user_take.
	    /// </summary>
	    public VillageBattleOpenChestData(int chest_id, int status, int item_sign = 0)
	    {
	        this.chest_id = chest_id;
            this.status = status;
            this.item_sign = item_sign;
            cmd = "WcVillageBattle.finishChest";
        }
	}
}
