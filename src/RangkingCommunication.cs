/*
 * Paged ranking requests and responses, plus donation ranking lists whose bar entries can be
 * filled in later through AddNewInfo. AcceptDebaiDonationsRankData and its bar type carry no
 * MessagePack attribute, unlike the rest.
 */
using System.Collections.Generic;
using MessagePack;

[MessagePackObject(true)]
public class RankingRequestData : Cmd
{
    public int page;
    public int amount;
    public int city_id;
    public int user_id;
    /// <summary>
    /// The name filters start as "", so unset filters hold empty strings instead of null.
    /// </summary>
    public string friends_name = "";
    public string city_name = "";
    public string user_name = "";
}

[MessagePackObject(true)]
public class RankingReceiveData : Cmd
{
    ~RankingReceiveData()
    {
        if (ranking_list != null)
        {
            ranking_list = null;
        }
    }
    public int total;
    public int page;
    /// <summary>
    /// The list starts empty, so an object built without data reports zero entries instead of null.
    /// </summary>
    public List<RankingData> ranking_list = new List<RankingData>();
}

[MessagePackObject(true)]
public class RankingData
{
    /// <summary>
    /// rank defaults to 1 rather than 0.
    /// </summary>
    public int rank = 1;
    public int city_id;
    public int user_id;
    public int score;
    public string city_name = "";
    public string user_name = "";
    public string nationality = "";
}
[MessagePackObject(true)]
public class ReputationRangkingBar
{
    //玩家id
    public int user_id;
    public int reputation;

    public string coins;
    public string xp;
    public string nickName;
    public string guojia = "";
    // level信息
    public int Level;

    /// <summary>
    /// Overwrites level, country and nickname in one call. Coins, xp and reputation are left
    /// unchanged.
    /// </summary>
    public void AddNewInfo(int Level, string guojia, string nickName)
    {
        this.Level = Level;
        this.guojia = guojia;
        this.nickName = nickName;
    }
}

[MessagePackObject(true)]
public class AcceptDonationsRankData : Cmd
{
    ~AcceptDonationsRankData()
    {
        if (list!=null)
        {
            list = null;
        }
    }
    public int page;
    public int total;
    public List<ReputationRangkingBar> list = new List<ReputationRangkingBar>();
}
public class AcceptDebaiDonationsRankData : Cmd
{
    ~AcceptDebaiDonationsRankData()
    {
        if (rank_list!=null)
        {
            rank_list = null;
        }
    }
    public int page;
    public int total;
    public List<ReputationDebaiRangkingBar> rank_list = new List<ReputationDebaiRangkingBar>();
}

//create Debai interface
public class ReputationDebaiRangkingBar
{
    //玩家id 
    public int user_id;
    //名次
    public int rank;
    //分数
    public string point;
    //名字
    public string name;
    public string country = "";
    // level信息
    public int Level;

    /// <summary>
    /// Same shape as the other AddNewInfo, but guojia is stored in country and nickName in name.
    /// </summary>
    public void AddNewInfo(int Level, string guojia, string nickName)
    {
        this.Level = Level;
        this.country = guojia;
        this.name = nickName;
    }
}
