/*
 * Upgrade progress with server time, start and end times, level and building type.
 */
using MessagePack;

namespace SocktProtocol.WcBuildingUpgrade
{
	[MessagePackObject(true)]
	public class UpgradeInfo : Cmd
	{
		public int animation_id;
		public double server_time;
		public double time_start;
		public double time_end;
		public int level;
		public string building_type;
	}
 
}
