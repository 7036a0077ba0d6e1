/*
 * loseHatred message listing ids for one npc. The constructor stores the given list by reference.
 */
using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.WcAttack
{
[MessagePackObject(true)]
public class LoseHatre : Cmd
{
	public List<int> ids;
	public int npc_id;

	public LoseHatre()
	{
	}

	public LoseHatre(List<int> idList,int npcID):base("WcAttack.loseHatred")
	{
		this.ids = idList;
		this.npc_id = npcID;
	}
}
}
