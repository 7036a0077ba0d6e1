using System.Collections.Generic;
using MessagePack;

/// <summary>
/// The daily sign-in bonus: whether today is signed, the run of signed days, the next sign-in time,
/// and the rewards by day.
/// </summary>
[MessagePackObject(true)]
public class DailyBonusNetData : Cmd
{
    public int is_checked;
    public int continue_sign_amount;
    public int next_checkin_time;
    public List<List<RewardBonus>> reward_data;
    public int today_count;
    public float interval;
    public int[] countdown;
}

/// <summary>
/// One reward of a bonus; the formatters hand it on whole and read no field of it.
/// </summary>
[MessagePackObject(true)]
public class RewardBonus
{
}

/// <summary>
/// Asks for the reward of a drop.
/// </summary>
[MessagePackObject(true)]
public class RewardBonusRequest : Cmd
{
    /// <summary>Sent under the key "drop_id".</summary>
    public int id;
    public int user_id;
    public int Code;
}

/// <summary>
/// The rewards of a drop, and the countdowns of the drops.
/// </summary>
[MessagePackObject(true)]
public class RewardBonusResponse : Cmd
{
    public int Code;
    public int drop_id;
    public List<RewardBonus> reward_data;
    public List<RewardState> drop_countdown;

    [MessagePackObject(true)]
    public class RewardState
    {
        public int drop_id;
        public int reward_image;
        public int timer;
    }
}

public class GiftBonusNetData
{
    /// <summary>
    /// A gift in the user's gift list.
    /// </summary>
    [MessagePackObject(true)]
    public class GiftInfo
    {
        /// <summary>Written to the wire, not read back from it.</summary>
        public bool CanTrade;
        public int id;
        public string name;
        public string parent_name;
        public int gifts_type;
        public int child_id;
        public int parent_id;
        public int get_time;
        public int type;
        public string message;
        public string item_id;
        public int amount;
        public int slot_id;
        public bool isUse;
        public int price;
        public bool isNew;
        public string unique_id;
        public int trade_state;
    }
}
