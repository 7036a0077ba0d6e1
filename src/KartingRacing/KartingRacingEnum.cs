/*
 * Enums for kart racing rooms: the update a room message carries, the room's state, and a team
 * member's state.
 */
namespace KartingRacing
{
    /// <summary>
    /// 房间更新状态
    /// </summary>
    public enum KartingRacingUpdateState
    {
        create = 0,
        join = 1,
        leave = 2,
        gameStart = 3,
        destroy = 4,
        ready = 5,
        unReady = 6
    }

    /// <summary>
    /// 房间状态
    /// </summary>
    public enum RoomState
    {
        waiting = 0,
        progress = 1,
        full = 2,
        countDown = 3,
        expire = 4
    }

    /// <summary>
    /// 队员状态
    /// </summary>
    public enum TeamMemberState
    {
        /// <summary>
        /// normal is -1, so the default value 0 is waiting, not normal.
        /// </summary>
        normal = -1,
        waiting = 0,
        ready = 1,
        expire = 2
    }
}
