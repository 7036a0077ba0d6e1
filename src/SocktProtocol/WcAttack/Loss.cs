/*
 * Loss message with a coin count and an array of item strings.
 */
using MessagePack;

namespace SocktProtocol.WcAttack
{
    [MessagePackObject(true)]
    public class Loss : Cmd
    {
        public int coins;
        public string[] item_list;
    }
}
