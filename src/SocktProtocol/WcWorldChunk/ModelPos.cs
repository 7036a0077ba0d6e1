using MessagePack;

namespace SocktProtocol.WcWorldChunk
{
    /// <summary>A model of the world: its id and name.</summary>
    [MessagePackObject(true)]
    public class ModelPos
    {
        public int id;
        public string name;
    }
}
