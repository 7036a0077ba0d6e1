using BlockSpace;
using CustomData.Map;

/// <summary>
/// One block of the world's terrain: where it is and what it is made of. Water is liquid.
/// </summary>
public class Block
{
    public WorldPos blockPos;
    public BlockBase blockBase;

    public bool Liquid
    {
        get { return blockBase == BlockBase.Water; }
    }
}
