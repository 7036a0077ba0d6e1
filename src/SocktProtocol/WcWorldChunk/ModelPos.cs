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

        public void SetPosition(UnityEngine.Vector3 value)
        {
            pos = new float[] { value.x, value.y, value.z };
        }

        public void SetEulerAngles(UnityEngine.Vector3 value)
        {
            euler = new float[] { value.x, value.y, value.z };
        }
    }
}
