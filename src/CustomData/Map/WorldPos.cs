using System;

namespace CustomData.Map
{
    /// <summary>
    /// A block position in the world; equal positions are equal keys.
    /// </summary>
    [Serializable]
    public struct WorldPos : IEquatable<WorldPos>
    {
        public int x;
        public int y;
        public int z;

        public WorldPos(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public bool Equals(WorldPos other)
        {
            return x == other.x && y == other.y && z == other.z;
        }

        public override bool Equals(object obj)
        {
            return obj is WorldPos && Equals((WorldPos)obj);
        }

        public override int GetHashCode()
        {
            return (x * 397 ^ y) * 397 ^ z;
        }

        public UnityEngine.Vector3 ToVector3()
        {
            return new UnityEngine.Vector3(x, y, z);
        }

        public static WorldPos operator -(WorldPos a, WorldPos b)
        {
            return new WorldPos(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return "(" + x + "," + y + "," + z + ")";
        }
    }
}
