using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.WcCatchPirates
{
	/// <summary>
	/// Field names are the MessagePack map keys, so renaming a field changes the wire format.
	/// </summary>
	[MessagePackObject(true)]
	public class GameInstancePirateRewardData : Cmd
	{
		public int user_id;
		public string npc;
        /// <summary>
        /// Starts empty rather than null, so a reward with no entries still reads as an empty list.
        /// </summary>
        public List<PirateRewardDate> list = new List<PirateRewardDate>();
		public int coins;
		public int xp;

        /// <summary>
        /// Drops the list reference when the object is finalized; the list contents stay intact.
        /// </summary>
        ~GameInstancePirateRewardData()
        {
            if (list!=null)
            {
                list = null;
            }
        }

    }
}
