using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.Chat3D
{
    /// <summary>A chat message as the server sends it.</summary>
    [MessagePackObject(true)]
    public class ReceiveChatMessage : Cmd
    {
        public string client_id;
        public int sender_id;
        public int target;
        public ChatMessageType type;
        public string message;
        /// <summary>The unix time, as text.</summary>
        public string time;
        public MessageSource messageSourceType;
        public MessageSenderType senderType;
        /// <summary>The users who wrote last in a team chat; null for a private chat.</summary>
        public List<int> last_sent_users;
        public int unread;
    }
}
