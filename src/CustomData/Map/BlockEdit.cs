namespace CustomData.Map
{
    /// <summary>
    /// One edited block: its world position and its new block value. A struct, so an array of
    /// edits can be filled in place.
    /// </summary>
    public struct BlockEdit
    {
        public int x;
        public int y;
        public int z;
        public int value;
    }
}
