/*
 * Message carrying one user id, keyed by field name.
 */
using MessagePack;


namespace SocktProtocol.User
{
	[MessagePackObject(true)]
	public class Login : Cmd
	{
		public int id;
	}
}
