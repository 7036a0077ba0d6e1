using MessagePack;

namespace SocktProtocol.Chat3D
{
    /// <summary>A chat message as the server sends it.</summary>
    [MessagePackObject(true)]
    public class ReceiveChatMessage : Cmd
    {
    }
}
