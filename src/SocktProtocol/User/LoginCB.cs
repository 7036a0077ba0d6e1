/*
 * Login reply listing online user ids and online group ids.
 */
using MessagePack;

namespace SocktProtocol.User
{
    [MessagePackObject(true)]
    public class LoginCB : Cmd
    {
        public int[] online;
        public int[] online_group;
    }
}
