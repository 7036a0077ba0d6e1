using UnityEngine;

/// <summary>
/// 线程获得的数据细化到Chunk下方块的相关信息
/// </summary>
public class ChunkAverageData
{
    /// <summary>
    /// 方块元素
    /// </summary>
    public BlockSpace.BlockBase blockBase;
    /// <summary>
    /// 方块高度
    /// </summary>
    public int hight;
}
