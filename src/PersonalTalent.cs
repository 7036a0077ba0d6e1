using MessagePack;
using UnityEngine;

[MessagePackObject(true)]
public class PersonDetailData : Cmd
{
    /// <summary>
    /// 用户年龄 0代表着个人数据 ； 1代表着团队数据
    /// </summary>
    public int user_age;
    /// <summary>
    /// 个人净值等级
    /// </summary>
    public long my_worth;
    /// <summary>
    /// 个人排名
    /// </summary>
    public int my_ranking;
    /// <summary>
    /// 团队名
    /// </summary>
    public string team_name;
    /// <summary>
    /// 团队净值等级
    /// </summary>
    public long my_team_worth;
    /// <summary>
    /// 团队排名
    /// </summary>
    public int my_team_ranking;
    /// <summary>
    /// 金牌
    /// </summary>
    public int gold_medals;
    /// <summary>
    /// 银牌
    /// </summary>
    public int silver_medals;
    /// <summary>
    /// 铜牌
    /// </summary>
    public int bronze_medals;
}


[MessagePackObject(true)]
public class PersonDetailSendData : Cmd
{
    /// <summary>
    /// 用户ID
    /// </summary>
    public int user_id;

    public PersonDetailSendData() { }

    /// <summary>
    /// The cmd is fixed here, and the empty constructor leaves it unset for deserialization.
    /// </summary>
    public PersonDetailSendData(int user_id)
    {
        this.cmd = "WcUserInformation.getUserInformation";
        this.user_id = user_id;
    }
}
