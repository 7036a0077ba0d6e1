using MessagePack;

[MessagePackObject(true)]
class TimeOutRequestClass : Cmd
{
    ///<summary>-1代表 时间结束 回传结算页面
    ///</summary> 
    public int room_id;
}

[MessagePackObject(true)]
public class GetEndPointClass : Cmd
{
    /// <summary>
    /// 玩家 的Id 
    /// </summary>
    public int user_id;
    /// <summary>
    /// -1代表 时间结束 回传结算页面 代表2人不满 返回上一级
    /// </summary>
    public int room_id;
}

[MessagePackObject(true)]
class SomeOneGetEndPoint : Cmd
{
    /// <summary>
    /// 某个玩家 的退出 触发的发送 
    /// </summary>

    public int user_id;
    ///<summary>
    /// 退出后的 相应的文字内容
    ///</summary> 
    public string message;
    /// <summary>
    /// 排名
    /// 当recvRoom是0时，表示是个人排名；
    /// 当recvRoom大于0时，表示是金币房间排名；
    /// 当recvRoom是-1时（即比赛结束），表示显示用户所在房间排名。
    /// 当recvRoom是-2时（即比赛没结束开始就退出），表示显示用户所在房间排名。
    /// </summary>
    public int ranking;
}

/// <summary>
/// Inherits user_id and room_id, so a lap report carries its room.
/// </summary>
[MessagePackObject(true)]
public class LapTimeCounter : GetEndPointClass
{
    // 这一圈的用时

    public float lapStartTime;
    // 这一圈的结束时间 （这一圈到达终点或者被撞）
    public float lapEndTime;
    //      这一局最佳时间
    public float best_time;

    /// <summary>
    /// Infinity marks an unfinished lap or no best time yet, so any real time counts as better.
    /// </summary>
    public LapTimeCounter()
    {
        lapStartTime = 0f;
        lapEndTime = float.PositiveInfinity;
        best_time = float.PositiveInfinity;
    }
    // 返回单圈用时时间
    public float GetLapTime()
    {
        // Gives infinity until lapEndTime is set, e.g. 0 to infinity.
        return lapEndTime - lapStartTime;
    }

    /// <summary>
    /// 特殊处理 时间异常的BUG
    /// </summary>
    public void Check()
    {
        if (lapEndTime > 100000)
        {
            lapEndTime = 0;
        }
        if (best_time > 100000)
        {
            best_time = 0;
        }
    }
}
