/*
 * Racing and ski messages for pointing a ski room at a UDP node server, requesting a race ranking
 * and requesting reward results. The ranking and reward classes both set cmd and room_id when
 * built as requests and carry the list and result fields of the reply, so one type serves both
 * directions. GetRankingList reduces the ranking entries to their user ids.
 */
using System.Collections.Generic;
using AnimalMoveProtocol;
using MessagePack;
using SocktProtocol.Chat3D;
using System.Linq;
using MessagePack.Formatters;
namespace SocktProtocol{
    #region 设置节点服务器数据
    /// <summary>
    /// 设置节点服务器数据
    /// </summary> 
    [MessagePackObject(true)]
    public class SkiUpdateUdpServer : Cmd
    {

        public SkiUpdateUdpServer(string server)
        {
            this.cmd = "WcSki.setUdpServer";
            this.udp_server = server;
            // Tags the message with area 8 and the current ski room id, falling back to -1 when
            // SkiDataManager has no instance or no room info. hasInstance is checked first so that
            // Instance is read only when an instance exists.
            this.SetArea(8 ,Singleton<SkiDataManager>.hasInstance && Singleton<SkiDataManager>.Instance.roomInfo != null? Singleton<SkiDataManager>.Instance.roomInfo.room_id : -1);
        }
        public string udp_server;
    }
    #endregion
    #region 比赛排名
    /// <summary>
    /// 比赛排名数据结构  WcRacing.getRankingCallback
    /// </summary>
    [MessagePackObject(true)]
    public class RacingRankingData
    { 
        public int rankingNumber;   // 排前名 //新增自定义计数
        public int id;             // 比赛记录唯一流水号 
        public int room_id;      // 赛车比赛分配的房间  
        public int user_id;      // 用户唯一ID 
        public int round;       // 轮数
        public int coins;      // 总积分
        public double time_gap;   // 用户成绩比历史最佳提升百分比
        public double best_time; // 最好成绩
        public double best_lap_time;//最佳一圈成绩
        public string is_host;        // 是否房主
        public string state;        // 记录状态
        public string time;          // 同 end_time
        public double racing_time;  // 赛车历时
        public string start_time;   // 开始时间
        public string end_time;     // 结束时间
        public int score_price;      // 积分奖励
        public int score;           // 积分
        public int hp;              // 表现分
    }  
        
    //WcRacing.getRankingCallback
    /// <summary>
    /// 索要排行榜 回调数据结构
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveRacingRankingData : Cmd
    {
        public ReceiveRacingRankingData() { }
        public ReceiveRacingRankingData(int roomId)
        {
            this.cmd = "WcRacing.getRanking";
            this.room_id = roomId;
        }
        ~ReceiveRacingRankingData()
        {
            if (list != null) 
                list = null;
        }
        /// <summary>
        /// Starts empty, and deserialization supplies the entries in the server's order.
        /// </summary>
        public List<RacingRankingData> list = new List<RacingRankingData>();   //排行榜列表
        /// <summary>
        /// 获取userid的List
        /// </summary>
        /// <returns></returns>
        public List<int> GetRankingList()
        {
            // Projects each entry's user_id into a new list, keeping list order and duplicates.
            // For entries with user ids 5, 9 and 2, it returns [5, 9, 2].
            return list.Select(p => p.user_id).ToList();
        }

        public int user_id;
        public int room_id;

    }
    #endregion
    #region 获取奖励策略
    /// <summary>
    /// 获取奖励策略参数
    /// </summary>
    [MessagePackObject(true)]
    public class ReceiveRacingRewardsData : Cmd
    {
        public ReceiveRacingRewardsData() { }
        /// <summary>
        /// Sets the reward command and room. The result fields below stay 0 on an outgoing request.
        /// </summary>
        public ReceiveRacingRewardsData(int roomId)
        {
            this.cmd = "WcRacing.reward";
            this.room_id = roomId;
        }
        ~ReceiveRacingRewardsData()
        {
            if (list != null) 
                list = null;
        }

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public List<RacingRewards> list = new List<RacingRewards>();
        public int room_id;

        public int user_id;
        public int coins;           // 赛车币    
        public int extra_coins;    // 第一加成额外奖励    
        public int gold_num;      // 物品资产数量    
        public int gold_price;   // 物品资产价格    
        public int ranking;     // 比赛排名    
        public int error;      // 错误码   
        public int score_number;//积分总数
        public int score_num;//当前物品积分数量
        public int score_price;//当前物品积分价格
    }

    [MessagePackObject(true)]
    public class RacingRewards
    {
        public int item_id;//奖励id 临时
        public int amount;//奖励数量
        public string item_name;//物品名称本地化
        public int gold_num;//物品数量
        public int gold_price;//来源数量
        public int score_num;//当前物品积分数量
        public int score_price;//当前物品积分价格
        public int score_totle_number;//总数量
    }
    #endregion
}
