/*
 * Quest-system messages cover forcing a side quest to finish, updating progress checkpoints,
 * giving up, claiming rewards, accepting and refreshing daily quests, and querying main-quest
 * prerequisites. They also cover sharing a quest with a friend, where SendQuestShareData carries
 * the invitation, ReciveQuestShareData carries the share notice with exist_quests progress, and
 * the reply is a DeniedFreindData or an AcceptFreindData. QuestResPara, QuestLineData,
 * QuestCutTimeData and getUserQuestListResponse carry no MessagePack attribute. QuestLineData
 * wraps a getUserQuestListResponse that holds the quest configs and branch data of a quest line.
 */
using MessagePack;
using System.Collections.Generic;

namespace SocktProtocol
{
    #region 强制结束当前任务请求数据

    /// <summary>
    /// 强制完成支线任务请求数据
    /// </summary>
    [MessagePackObject(true)]
    public class FinishTaskRequest : Cmd
    {
        public int user_id;                      //玩家id
        public int target_type;                  //任务条件类型
        public int value;                        //任务条件值
        public int target_id;                    //条件目标字典键
        public int quest_id;                     //任务字典键
        public FinishTaskRequest() { }

    }
    /// <summary>
    /// 强制完成支线任务返回数据
    /// </summary>

    [MessagePackObject(true)]
    public class NetGetStartRes : Cmd
    {
        public int error;                       //错误 ：未配置，配置错误，缺少字段，缺少条件，没有该任务记录, 执行有误
        public int quest_id;                    //任务配置主键
    }
    #endregion
    /// <summary>
    /// 任务数据结构
    /// </summary>
    [MessagePackObject(true)]
    public class QuestID : Cmd
    {
        public int quest_id;                       // 任务id
    }
    /// <summary>
    /// 请求改变任务进度数据
    /// </summary>
    [MessagePackObject(true)]
    public class QuestCheckPointData : Cmd
    {
        /// <summary>
        /// Same five identifying fields as FinishTaskRequest, plus a free-form extra string.
        /// </summary>
        public int user_id;                      //玩家id
        public int target_type;                  //任务条件类型
        public int value;                        //任务条件值
        public int target_id;                    //条件目标字典键
        public int quest_id;                     //任务字典键
        public string extra;
    }
    /// <summary>
    /// 返回任务通用返回值
    /// </summary>
    [MessagePackObject(true)]
    public class QuestGiveUpData : Cmd
    {
        public int quest_id;                           // 任务id
        public int code;                             //code
    }
    /// <summary>
    /// 结束任务 返回奖励	
    /// </summary>
    [MessagePackObject(true)]
    public class FinishRequestData : Cmd
    {
        public int quest_id;
        public int reward_type;
        public int reward_id;
        public int reward_amount;
    }

    /// <summary>
    /// 领取每日任务
    /// </summary>
    [MessagePackObject(true)]
    public class EveryDayQuestAcceptData : Cmd
    {
        public int quest_id;          //任务表id
        public int code;              //返回码
        public string msg;            //返回消息
        /// <summary>
        /// The parameterless constructor lets MessagePack build this when a response comes back.
        /// </summary>
        public EveryDayQuestAcceptData() { }
        /// <summary>
        /// Sets the daily-quest accept command and quest id. code and msg stay at their defaults on
        /// an outgoing request.
        /// </summary>
        public EveryDayQuestAcceptData(int id)
        {
            quest_id = id;
            cmd = "WcQuestSystem.acceptIndependentQuest";
        }
    }

    /// <summary>
    /// 刷新每日任务
    /// </summary>
    [MessagePackObject(true)]
    public class EveryDayQuestUpdate : Cmd
    {
        public int code;              //返回码
    }

    /// <summary>
    /// 任务条件判定请求返回消息
    /// </summary>
    [MessagePackObject(true)]
    public class CheckPointResponse : Cmd
    {
        public int quest_id;             //任务表id
        public int condition;            //条件表id
        public int value;               //交互完成次数
    }

    /// <summary>
    /// 请求角色任务列表数据
    /// </summary>
    public class QuestResPara
    {
        public double time;
        public int user_id;
        public int version;
        public string app_version;
        /// <summary>
        /// Stores the arguments as given, with zenretec_version becoming app_version.
        /// </summary>
        public QuestResPara(double _time, int _id, int _version, string zenretec_version)
        {
            time = _time;
            user_id = _id;
            version = _version;
            app_version = zenretec_version;

        }
    }

    /// <summary>
    /// 请求角色任务列表返回数据
    /// </summary>
    public class QuestLineData
    {
        /// <summary>
        /// The finalizer clears only the questLine reference.
        /// </summary>
        ~QuestLineData()
        {
            if (questLine != null)
            {
                questLine = null;
            }
        }
        public int id;
        public int quest_id;
        public int next_quest_id;
        public int type;
        public string time;
        public getUserQuestListResponse questLine;
    }

    /// <summary>
    /// 上报服务器任务时间不一致数据结构
    /// </summary>
    public class QuestCutTimeData
    {
        /// <summary>
        /// start_time is not set by the constructor and stays 0 until assigned.
        /// </summary>
        public QuestCutTimeData(int userId, int questId)
        {
            user_id = userId;
            quest_id = questId;
        }
        public int user_id;
        public int quest_id;
        public double start_time;
    }

    /// <summary>
    /// 查询主任务前置条件
    /// </summary>
    [MessagePackObject(true)]
    public class ReciveMainQuestPremiseConditionData : Cmd
    {
        ~ReciveMainQuestPremiseConditionData()
        {
            if (result != null)
                result = null;
        }
        /// <summary>
        /// Starts as an empty list, so result can be iterated even when no conditions arrive.
        /// </summary>
        public List<MainQuestPremiseCondition> result = new List<MainQuestPremiseCondition>();
        public int quest_id;
        public string condition;
        public bool unlocked;
    }
    /// <summary>
    /// 新增主任务， 通知客户端或服务器。
    /// </summary>
    [MessagePackObject(true)]
    public class ReciveNewMainQuestUserStateData : Cmd
    {
        public int quest_id;
    }

    [MessagePackObject(true)]
    public class MainQuestPremiseCondition
    {
        public int value;
        public int condition;
        public int pass;
    }

    /// <summary>
    /// 好友一起做任务请求参数
    /// </summary>
    [MessagePackObject(true)]
    public class SendQuestShareData : Cmd
    {
        /// <summary>
        /// The only constructor sets the share command, the invited user and the quest, so this
        /// type has no parameterless constructor.
        /// </summary>
        public SendQuestShareData(int to_user_id, int quest_id)
        {
            this.cmd = "QuestShare.share";
            this.to_user_id = to_user_id;
            this.quest_id = quest_id;
        }
        public int to_user_id;
        public int quest_id;
    }
    /// <summary>
    /// 好友一起做任务接收返回匹配数据
    /// </summary>
    [MessagePackObject(true)]
    public class ReciveQuestShareData : Cmd
    {
        /// <summary>
        /// Sets the share-notice command. error stays 0 and exist_quests stays empty until a reply
        /// fills them.
        /// </summary>
        public ReciveQuestShareData(int from_user_id, int quest_id)
        {
            this.cmd = "QuestShare.shareNewQuest";
            this.from_user_id = from_user_id;
            this.quest_id = quest_id;
        }
        public int from_user_id;
        public int quest_id;
        public int error;
        public List<QuestProgressData> exist_quests = new List<QuestProgressData>();
    }

    /// <summary>
    /// 好友一起做任务拒绝请求数据
    /// </summary>
    [MessagePackObject(true)]
    public class DeniedFreindData : Cmd
    {
        /// <summary>
        /// to_user_id is not set by this constructor and stays 0 unless assigned.
        /// </summary>
        public DeniedFreindData(int from_user_id, int quest_id)
        {
            this.cmd = "QuestShare.denied";
            this.from_user_id = from_user_id;
            this.quest_id = quest_id;
        }
        public int from_user_id;
        public int quest_id;
        public int to_user_id;
    }
    /// <summary>
    /// 组队任务接受请求数据
    /// </summary>
    [MessagePackObject(true)]
    public class AcceptFreindData : Cmd
    {
        /// <summary>
        /// quest starts as a new QuestProgressData, so its fields can be read without a null check.
        /// to_user_id and quest_prefix stay 0 unless assigned.
        /// </summary>
        public AcceptFreindData(int from_user_id, int quest_id)
        {
            this.cmd = "QuestShare.accept";
            this.from_user_id = from_user_id;
            this.quest_id = quest_id;
        }
        public int from_user_id;
        public int quest_id;
        public int quest_prefix;
        public QuestProgressData quest = new QuestProgressData();
        public int to_user_id;
    }

    /// <summary>
    /// 任务线的任务列表
    /// </summary>
    public class getUserQuestListResponse
    {
        /// <summary>
        /// Both lists start empty, so a response that lacks either one can still be iterated.
        /// </summary>
        public List<QuestConfigData> data = new List<QuestConfigData>();
        public List<QuestBranch.QuestBranchData> branch_data = new List<QuestBranch.QuestBranchData>();
    }

    /// <summary>
    /// 任务进度数据
    /// </summary>
    [MessagePackObject(true)]
    public class QuestProgressData
    {
        public int quest_id;
        public int status;
        /// <summary>
        /// progress is null until assigned, and its length is whatever the sender supplies.
        /// </summary>
        public int[] progress;
    }
}
