using MessagePack;
using System.Collections.Generic;

public class CarPartModify { 
    //需要修改部件id
    public int id;
    //需要修改的参数数量
    public float factor;
    public string name = "";
}

[System.Serializable]
public class CarParamData
{
    /// <summary>
    /// Each row is a list of strings, so numbers are parsed by the reader.
    /// </summary>
    public List<List<string>> base_parameter;
    public List<List<string>> parts_parameter;

    public long time;

    /// <summary>
    /// The state defaults to 300 until the reply sets it.
    /// </summary>
    public int state = 300;
}

[MessagePackObject(true)]
public class SendCarPartScoresData : Cmd
{
    public SendCarPartScoresData()
    {
        this.cmd = "WcRacingGame.getScores"; 
    }
}

[MessagePackObject(true)]
public class RequestRacePlayerCount : Cmd
{
    /// <summary>
    /// 1代表 传递的是该 赛道 排队的可用的玩家的数量 </br>
    /// 2代表 传递的是该 赛道 一共跑了过多，暂时不可用. 
    /// </summary>
    public int number;
}

//查询撞币法的当前玩家数量
 
[MessagePackObject(true)]
public class singleRacingRequest : Cmd
{
    public int quest_id;
}

[MessagePackObject(true)]
public class CarEffectInfo : Cmd
{
    public CarEffectInfo() { }

    public CarEffectInfo(int id)
    {
        room_id = id;
    }

    /// <summary>
    /// 房间号
    /// </summary>
    public int room_id;
    /// <summary>
    /// 触发特效人ID   
    /// 撞币法无该参数
    /// </summary>
    public int user_id;
    /// <summary>
    /// 弹射陷阱ID
    /// 撞币法无该参数
    /// </summary>
    public int vehicle_id;
}

[MessagePackObject(true)]
public class CarParamRequst : Cmd
{
    
    /// <summary>
    /// 玩家id 
    /// </summary>
    public int user_id;
    public int item_id;

    public long time;
}
