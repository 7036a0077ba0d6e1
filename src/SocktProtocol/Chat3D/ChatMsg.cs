using MessagePack;

namespace SocktProtocol.Chat3D
{
    /// <summary>One message of a conversation, as the chat view shows it.</summary>
    [MessagePackObject(true)]
    public class ChatMsg
    {
        public string client_id;
        public int sender;
        /// <summary>The unix time, as text.</summary>
        public string time;
        public ChatMessageType type;
        /// <summary>The text; for a voice message "length^url".</summary>
        public string message;
    }

    /// <summary>A private chat message a user sends to another (target); client_id is its own id.</summary>
    [MessagePackObject(true)]
    public class SendChatMessage : Cmd
    {
        public int target;
        public ChatMessageType type;
        public string message;
        public string client_id;

        public SendChatMessage()
        {
            cmd = "PrivateMessage.sendMessage";
        }
    }

    /// <summary>A message to the city's chat (city_id).</summary>
    [MessagePackObject(true)]
    public class SendCityChatMessage : Cmd
    {
        public int city_id;
        public ChatMessageType type;
        public string message;
        public string client_id;

        public SendCityChatMessage()
        {
            cmd = "WcCityGroupMessage.sendMessage";
        }
    }

    /// <summary>A message of the city's chat as the server sends it.</summary>
    [MessagePackObject(true)]
    public class ReceiveCityChatMessage : Cmd
    {
        public string client_id;
        public int sender_id;
        public int city_id;
        public ChatMessageType type;
        public string message;
        public string time;
        public MessgeIdentityType msgIdentityType;
    }

    /// <summary>Who a city message comes from: a user, or an announcement.</summary>
    public enum MessgeIdentityType
    {
        Normal,
        AD
    }

    /// <summary>Where a message was written.</summary>
    public enum MessageSource
    {
        Zenretec,
        ZenretecConnect
    }

    /// <summary>Who wrote a message: a player or the system.</summary>
    public enum MessageSenderType
    {
        Palyer,
        System
    }
}
