using System.Collections.Generic;
using UnityEngine;
using MessagePack;
using MessagePack.Resolvers;
using MessagePack.Formatters;

/// <summary>
/// With MessagePackObject(true) fields are keyed by their names, so renaming any field here changes
/// the wire key the server must match.
/// </summary>
[MessagePackObject(true)]
public class TouchRsponse : Cmd
{
    public int user_id;
    public int coins;
    public int room_id;
    public int coin_id;
    public int coins_num;
    /// <summary>
    /// 所在房间的coin的状态</br>
    /// 0代表该金币已经被拾取</br>
    /// 1代表该金币重生</br>
    /// </summary>
    public int touch_status;
}

#region TouchQuiz
[MessagePackObject(true)]
public class RewardData
{
    public int reward_type;
    public int reward_id;
    public int reward_amount;
}
/// <summary>
/// Fields below that match Cmd fields are written under the same keys, so names stay as they are on
/// the wire.
/// </summary>
[MessagePackObject(true)]
public class AnsweredBackData : Cmd
{
    /// <summary>
    /// The finalizer only drops its own reference to the reward list; a reference to that list still
    /// held elsewhere keeps its contents once this object is collected.
    /// </summary>
    ~AnsweredBackData()
    {
        if (reward != null)
        {
            reward = null;
        }
    }
    public int video_id;
    public int question_id;
    /// <summary>
    /// 是否作对了</br>
    /// 1 为作对</br>
    /// 2 为作错 
    /// </summary>
    public int correct;
    /// <summary>
    /// level -1 最后通关
    /// </summary>
    public int level;
    public int is_upgrade;
    /// <summary>
    /// 领取了奖品的个数
    /// </summary>
    public int progress;
    /// <summary>
    /// 总分值，必须的增加的值
    /// </summary>
    public int upgrade_rolling_value;
    /// <summary>
    /// 总得分，技能头上浮的分值
    /// </summary>
    public int upgrade_hit_rate;
    public int answered;
    /// <summary>
    /// 升级最后升的级
    /// </summary>
    public int upgrade_level;
    /// <summary>
    /// Stays null when the payload has no reward key, so readers check for null before use.
    /// </summary>
    public List<RewardData> reward;
}
[MessagePackObject(true)]
public class AnsweredData : Cmd
{
    public int video_id;
    public int question_id;
    /// <summary>
    /// 1 为 single</br>
    /// 2 为 multi
    /// </summary>
    public int type;
    public List<string> answer;
}
[MessagePackObject(true)]
public class NextLevelRewardData : Cmd
{
    public int video_id;
    /// <summary>
    /// 0 代表领取 
    /// </summary>
    public int level;
}
[MessagePackObject(true)]
public class NextLevelRewardBackData : Cmd
{
    ~NextLevelRewardBackData()
    {
        if (reward_data != null)
        {
            reward_data = null;
        }
    }
    public List<RewardData> reward_data;
}
#endregion

#region VideoTip
/// <summary>
/// The result field tells a question fetch (below 1) apart from a heartbeat (anything else), so one
/// message type serves both.
/// </summary>
[MessagePackObject(true)]
public class VideoWatchedTimeData : Cmd
{
    public int video_id;
    public int spend_time;
    public string server_address;
    /// <summary>
    /// 是否获取到题目 小于 1 为有题 其他 都为 心跳
    /// </summary>
    public int result;
}
[MessagePackObject(true)]
public class VideoWatchedTimeBackData : Cmd
{
    /// <summary>
    /// 小于 1 时 </br>
    /// 0 为  无题  无奖 </br>
    /// -1 参数错误 </br>
    /// -2 DB Lost </br>
    /// 1  有题  有奖
    /// </summary>
    public int call_back;
    public int question_amount;
}

[MessagePackObject(true)]
public class QuestAboutQuuestionData:Cmd
{
    public int question_id;
}

#endregion

#region ShareQuest
[MessagePackObject(true)]
public class QuestAnsweredData : Cmd
{
    public int quest_id;
    public int question_id;
    /// <summary>
    /// 1 为 single</br>
    /// 2 为 multi
    /// </summary>
    public int type;
    public List<string> answer;
}
[MessagePackObject(true)]
public class GetQuestAnswerData : Cmd
{
    public int question_id;
    public int correct;
}
#endregion
/// <summary>
/// The code field tells whether a question came back; other fields may be left at defaults when
/// code is 0.
/// </summary>
[MessagePackObject(true)]
public class QuestionData : Cmd
{
    public int id;
    /// <summary>
    /// 1  单选 </br>
    /// 2  多选 </br>
    /// 3 toggle 单选 选2 </br>
    /// 4 toggle 多选 选2 </br>
    /// 11 签名题 
    /// </summary>
    public int type;
    public string question;
    public string option1;
    public string option2;
    public string option3;
    public string option4;
    public int row_num;
    public string desc;
    public int duplicate;
    /// <summary>
    /// 1 有题
    /// 0 无题  
    /// </summary>
    public int code;
}
