/*
 * Requests upgrade progress for one animation_id. Only the one-argument constructor passes a
 * command name to the Cmd base.
 */
using MessagePack;

namespace SocktProtocol.WcBuildingUpgrade
{
	[MessagePackObject(true)]
	public class RequestUpgradeInfo : Cmd
	{
		public int animation_id;

		public RequestUpgradeInfo(){
		}

		public RequestUpgradeInfo(int id):base("WcBuildingUpgrade.getUpgradeProgress") {
			this.animation_id = id;

		}
	}
}
