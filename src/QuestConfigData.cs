using System.Collections.Generic;
using SocktProtocol.WcQuestSystem;

/// <summary>
/// One quest of the quest list: its config, its conditions and the user's state of it.
/// </summary>
public class QuestConfigData
{
    public int id;
    public string title;
    public QuestKind quest_type;
    public int line_type;
    public QuestTarget[] conditions;
    public List<QuestPremise> pre_conditions;
    public QuestReward[] rewards;
    public QuestStatusData StatusData;
    public int canSelectTask;
    public string guide;
    public int freindId;
}

/// <summary>
/// A condition of a quest: what to do (target_type), with what, and how often.
/// </summary>
public class QuestTarget
{
    public int target_type;
    public int target_id;
    public int target_amount;
    public int target_city;
    public int target_dialog;
    public string target_npc;
    public string target_extra;
}

/// <summary>
/// A condition that must hold before a quest can be accepted.
/// </summary>
public class QuestPremise
{
    public QuestTargetType premiseConditionType;
    public int value;
}

/// <summary>
/// The user's state of a quest: its status and the progress of each condition.
/// </summary>
public class QuestStatusData
{
    public QuestStatus status;
    public int[] progress;

    public int GetConditions(int index)
    {
        if (progress == null || index < 0 || index >= progress.Length)
        {
            return 0;
        }
        return progress[index];
    }
}

/// <summary>
/// A quest line (category) of the quest journal.
/// </summary>
public class QuestCategoryData
{
    public int line_type;
    public string name;
}

/// <summary>
/// A reward of a quest.
/// </summary>
public class QuestReward
{
    public int reward_id;
    public int reward_type;
    public int reward_amount;
}

public enum QuestKind
{
    MainLine,
    BranchLine
}

public enum QuestLineType
{
    Main,
    Branch
}
