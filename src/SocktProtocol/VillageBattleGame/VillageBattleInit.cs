/*
 * Message with no fields of its own. It only sends the checkVillageBattle command.
 */
using MessagePack;


namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleInit : Cmd
	{
	    public VillageBattleInit()
	    {
	        cmd = "WcVillageBattle.checkVillageBattle";
	    }
	}
}
