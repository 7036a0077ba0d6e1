using MessagePack;

namespace SocktProtocol.WcUserGet
{
    /// <summary>
    /// A user picked up a reward lying in the world (WcUserGet.collectItem): the item and amount
    /// the user got, and the key of the reward, which goes for everyone.
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveCollect : Cmd
    {
        public int user_id;
        public int item_id;
        public int amount;
        public string reward_key;
    }
}
