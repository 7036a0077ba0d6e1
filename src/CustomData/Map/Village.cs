namespace CustomData.Map
{
    /// <summary>A village or city of the world: a square of size blocks around (x, z), flat at its ground height.</summary>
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
            return System.Math.Abs(x - this.x) * 2 <= size && System.Math.Abs(z - this.z) * 2 <= size;
        }
    }
}
