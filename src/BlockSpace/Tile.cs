using MessagePack;

namespace BlockSpace
{
    /// <summary>
    /// A tile's place in the block texture atlas (column x, row y).
    /// </summary>
    [MessagePackObject(true)]
    public struct Tile
    {
        public int x;
        public int y;

        public Tile(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
