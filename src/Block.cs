using BlockSpace;
using CustomData.Map;

/// <summary>
/// One block of the world's terrain: where it is and what it is made of. Water is liquid.
/// </summary>
public class Block
{
    public WorldPos blockPos;
    public BlockBase blockBase;
    public BlockMixture mixture;

    public bool Liquid
    {
        get { return blockBase == BlockBase.Water; }
    }

    /// <summary>A block's value: its mixture in the hundreds, its base below (0 is air).</summary>
    public static int GetBlockValue(BlockBase blockBase, BlockMixture mixture)
    {
        return (int)mixture * 100 + (int)blockBase;
    }

    public static BlockMixture GetBlockMixture(int value)
    {
        return (BlockMixture)(value / 100);
    }
}
