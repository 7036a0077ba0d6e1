using MessagePack;

namespace SocktProtocol.WcWorldChunk
{
    /// <summary>A model of the world: its id and name, and where it stands in a room's layout.</summary>
    [MessagePackObject(true)]
    public class ModelPos
    {
        public int id;
        public string name;
        public float[] position;
        public float[] euler_angles;

        public void SetPosition(UnityEngine.Vector3 value)
        {
            position = new float[] { value.x, value.y, value.z };
        }

        public void SetEulerAngles(UnityEngine.Vector3 value)
        {
            euler_angles = new float[] { value.x, value.y, value.z };
        }
    }
}
