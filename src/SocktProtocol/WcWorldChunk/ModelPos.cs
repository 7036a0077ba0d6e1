using MessagePack;

namespace SocktProtocol.WcWorldChunk
{
    /// <summary>A model of the world: its id, name, and where it stands (x, y, z) turned (euler angles).</summary>
    [MessagePackObject(true)]
    public class ModelPos
    {
        public int id;
        public string name;
        public float[] pos;
        public float[] euler;
    }
}
