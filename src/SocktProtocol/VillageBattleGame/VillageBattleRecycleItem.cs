/*
 * takeBackSpoils request built from the challenger id. itemNum, state, the totals and the user
 * fields stay at their defaults until assigned.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleRecycleItem : Cmd
	{
        public int challenger;
		public int itemNum;
		public int state;
		public int item_total;
	    public int user_take;
	    public int user_id;

	    public VillageBattleRecycleItem(int challenger)
	    {
	        cmd = "WcVillageBattle.takeBackSpoils";
	        this.challenger = challenger;
	    }
	}
}
