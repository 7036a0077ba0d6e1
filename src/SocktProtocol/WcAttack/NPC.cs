/*
 * Message carrying only an npc_id.
 */
using MessagePack;

namespace SocktProtocol.WcAttack
{
[MessagePackObject(true)]
	public class NPC : Cmd
    {
        public int npc_id;
    }
}
