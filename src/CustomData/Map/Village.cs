namespace CustomData.Map
{
    /// <summary>A village of the world: a square of size blocks around (x, z) whose ground is at height.</summary>
    public class Village
    {
        public int id;
        public string name;
        public int x;
        public int z;
        public int size;
        public int height;

        public bool InSide(int x, int y, int z)
        {
            return x >= this.x - size / 2 && x < this.x + size / 2 && z >= this.z - size / 2 && z < this.z + size / 2;
        }
    }
}
