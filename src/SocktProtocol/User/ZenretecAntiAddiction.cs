/*
 * Message with online_time and status, both 64-bit integers.
 */
using MessagePack;

namespace SocktProtocol.User
{
	[MessagePackObject(true)]
	public class ZenretecAntiAddiction : Cmd
	{
		public long online_time;
		public long status;
	}
}
