/*
 * Reward message holding a list of ReceiveCatchPiratesMessage entries. The list starts empty, and
 * the finalizer drops the reference when it is not already null.
 */
using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.WcCatchPirates
{
	[MessagePackObject(true)]
	public class ReceiveCatchPiratesReward : Cmd
	{
        public List<ReceiveCatchPiratesMessage> list = new List<ReceiveCatchPiratesMessage>();

        ~ReceiveCatchPiratesReward()
        {
            if (list!=null)
            {
                list = null;
            }
        }

    }
}
