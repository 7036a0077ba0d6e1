/*
 * Spawn-point check that sends village_id and model_id under checkSpawnPoint. The state field
 * holds the result code described beside it.
 */
using MessagePack;

namespace SocktProtocol.VillageBattleGame
{
	[MessagePackObject(true)]
	public class VillageBattleCheckSpawnPoint : Cmd
	{
		public int village_id;
		public int model_id;

	    public int state; // 状态 -1 系统错误 1 ok 2 当前不是村庄对战状态，不能采集矿 3 当前对战矿不完整

	    public VillageBattleCheckSpawnPoint(int village_id, int model_id)
	    {
	        cmd = "WcVillageBattle.checkSpawnPoint";
	        this.village_id = village_id;
            this.model_id = model_id;
	    }
	}

}
