using System.Collections.Generic;
using DG.Tweening;
using MessagePack;
using UnityEngine;

[MessagePackObject(true)]
public class GlobalRanking:Cmd
{
    /// <summary>
    /// 显示第几名
    /// </summary>
    public int ranking;
    /// <summary>
    /// 要显示的用户id
    /// </summary>
    public int user_id;

    public GlobalRanking()
    {

    }

}

[MessagePackObject(true)]
public class GlobalRankings : Cmd//世界排行
{
    ~GlobalRankings()
    {
        if (total_asset != null)
        {
            total_asset = null;
        }
    }
     
    /// <summary>
    /// 要显示的用户id
    /// </summary>
    public int user_id;
    /// <summary>
    /// 0 没有加入团队 
    /// 1 在等待中 
    /// 2 已经加入团队
    /// </summary>
    public int team_state;
    /// <summary>
    /// 显示的数据列表
    /// </summary>
    public List<GlobalRankingData> total_asset;
} 

/// <summary>
/// 自己 以及 排名的人 的数据
/// </summary>
[MessagePackObject(true)]
public class GlobalRankingData
{
    /// <summary>
    /// 显示第几名
    /// </summary>
    public int ranking;
    /// <summary>
    /// 玩家id
    /// </summary>
    public int user_id;
    /// <summary>
    /// 团队id
    /// </summary>
    public int team_id;
    /// <summary>
    /// 玩家的净值
    /// </summary>
    public long total_assets;
    /// <summary>
    /// 显示第几名
    /// </summary>
    public int today_ranking;
    /// <summary>
    /// 显示第几名
    /// </summary>
    public int week_ranking;
    /// <summary>
    /// 显示的名字
    /// </summary>
    public string nickname;
    /// <summary>
    /// 显示的人物等级
    /// </summary>
    public int user_level;
    /// <summary>
    /// 团队名
    /// </summary>
    public string team_name;
    /// <summary>
    /// 城市名
    /// </summary>
    public string city_name;
    /// <summary>
    /// 显示的国旗
    /// </summary>
    public string nationality;
}

//创造商人等级排行Identity，group，Worth...获取数据的结构
[MessagePackObject(true)]
public class IdentityData : Cmd
{
    ~IdentityData()
    {
        if (team!=null)
        {
            team = null;
        }
    }
    public int user_id;//用户 id

    /// <summary>
    /// 当前教师状态 1 
    /// 0 不是老师  
    /// </summary>
    public int teacher_state; 

    /// <summary>
    /// 老师名下的 团队 
    /// </summary>
    public List<UserGroupData> team;
}

[MessagePackObject(true)]
public class UserGroupData
{
    /// <summary>
    /// 团队id
    /// </summary>
    public string team_id;
    /// <summary>
    /// 团队名字
    /// </summary>
    public string team_name;
}

[MessagePackObject(true)]
public class BusinessesData : Cmd
{
    ~BusinessesData()
    {
        if (list != null)
        {
            list = null;
        }
    }
    /// <summary>
    /// The total and the values are strings, so any sum has to be parsed first.
    /// </summary>
    public string total;
    public List<BusinessesItemData> list;
}

[MessagePackObject(true)]
public class BusinessesItemData
{
    public string name;
    public string value;
}

[MessagePackObject(true)]
public class MyWorthData : Cmd
{
    public string character;//个性

    public string life_experience;//生活经验

    public string health_wellness;//健康幸福

    public string financial;

    public string my_worth;
}

[MessagePackObject(true)]
public class TeamWorthData : Cmd
{
    public string team_worth;

    public string team_ranking;
}

[MessagePackObject(true)]
public class NetWorthData : Cmd
{
    public long total_assets;
}

/// <summary>
/// The field is total_asset here but total_assets in NetWorthData, so the two cannot share a key.
/// </summary>
[MessagePackObject(true)]
public class TotalAssetData : Cmd//接收服务器总净值返回 
{
    /// <summary>
    /// 玩家id
    /// </summary>
    public int user_id;
    /// <summary>
    /// 总净值
    /// </summary>
    public long total_asset;

    /// <summary>
    /// The label says total_assets while the field is total_asset; logs use the label text.
    /// </summary>
    public override string ToString()
    {
        return "TotalAssetData >> user_id:" + user_id + ",total_assets:" + total_asset;
    }
}
 
[MessagePackObject(true)]
public class GRankingData : Cmd
{
    /// <summary>
    /// 要显示的 团队id
    /// </summary>
    public int team_id;
}
