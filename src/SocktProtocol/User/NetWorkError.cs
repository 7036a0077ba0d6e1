/*
 * Network error message carrying one id, keyed by field name.
 */
using MessagePack;

namespace SocktProtocol.User
{
	[MessagePackObject(true)]
	public class NetworkError : Cmd
	{
		public int id;
	}
}
