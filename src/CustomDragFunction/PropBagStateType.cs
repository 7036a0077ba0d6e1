/*
 * States of the prop bag, with non (0) as the default.
 */
namespace CustomDragFunction
{
    /// <summary>
    /// 道具背包状态
    /// </summary>
    public enum PropBagStateType
    {
        non = 0,
        MineGame3d = 1,
        ChatSend3D = 2,
        Swimming = 3,
        BedRoomTasking = 4
    }
}
