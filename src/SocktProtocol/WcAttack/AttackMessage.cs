/*
 * Message carrying a text msg and an npc_id.
 */
using MessagePack;

namespace SocktProtocol.WcAttack
{
	[MessagePackObject(true)]
	public class AttackMessage : Cmd
	{
		public string msg;
		public int npc_id;
	}
}
