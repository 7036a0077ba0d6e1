using System.Collections.Generic;
using SocktProtocol.WcQuestSystem;
using UnityEngine;

/// <summary>
/// The main quest line: the main quests of the quest list, accepting one and its progress.
/// </summary>
public class QuestMainManagement : Singleton<QuestMainManagement>
{
    public QuestConfigData GetMainQuestDataByID(int id)
    {
        var data = QuestProcess.configData == null ? null : QuestProcess.configData.GetData(id);
        return data != null && data.quest_type == QuestKind.MainLine ? data : null;
    }

    public List<QuestConfigData> GetMainQuestDataByType(int lineType)
    {
        var list = new List<QuestConfigData>();
        if (QuestProcess.configData != null)
        {
            list.AddRange(QuestProcess.configData.data.FindAll(item => item.quest_type == QuestKind.MainLine && item.line_type == lineType));
        }
        return list;
    }

    /// <summary>Accepts a main quest in START: sent again every 30 s until the server answers.</summary>
    public void AcceptMainQuestToServer(int id)
    {
        QuestReceiveProcess.CheckOpen(id);
    }

    /// <summary>Whether the main quest of that id has a condition of that target type.</summary>
    public bool CheckQuestTargetTypeByID(int id, QuestTargetType type)
    {
        QuestConfigData data = GetMainQuestDataByID(id);
        return data != null && data.conditions != null && System.Array.Exists(data.conditions, target => target.target_type == (int)type);
    }

    /// <summary>The main quests under way (PROGRESS) that have a condition of that target type.</summary>
    public List<QuestConfigData> GetMainQuestCurrentProcessDataByTargetType(QuestTargetType type)
    {
        var list = new List<QuestConfigData>();
        if (QuestProcess.configData != null)
        {
            list.AddRange(QuestProcess.configData.data.FindAll(item => item.StatusData != null && item.StatusData.status == QuestStatus.PROGRESS && CheckQuestTargetTypeByID(item.id, type)));
        }
        return list;
    }

    public bool ChangeMainQuestProgress(MsgObject msg)
    {
        return QuestProcess.ChangeQuestProgress(msg);
    }

    private static QuestConfigData GetQuest(int id)
    {
        return QuestProcess.configData == null ? null : QuestProcess.configData.GetData(id);
    }

    public bool CheckQuestFinishedByQuestID(int id)
    {
        QuestConfigData data = GetQuest(id);
        return data != null && data.StatusData != null && data.StatusData.status >= QuestStatus.FINISHED;
    }

    /// <summary>Starts the task: a main quest in START is accepted.</summary>
    public void OpenDailyTask(int id)
    {
        AcceptMainQuestToServer(id);
    }

    /// <summary>
    /// After a quest's video: a quest with questions (a QUESTION condition: the question ids in
    /// its target_extra, "12,13", or its target_id) opens them in VideoQuestionPanel.
    /// </summary>
    public void CheckVideoAndQuestion(int questId)
    {
        QuestConfigData data = GetQuest(questId);
        QuestTarget target = data == null || data.conditions == null ? null : System.Array.Find(data.conditions, item => item.target_type == (int)QuestTargetType.QUESTION);
        if (target == null)
        {
            return;
        }
        List<int> ids = new List<int>();
        foreach (string id in (target.target_extra ?? "").Split(','))
        {
            int questionId;
            if (int.TryParse(id, out questionId))
            {
                ids.Add(questionId);
            }
        }
        if (ids.Count == 0)
        {
            ids.Add(target.target_id);
        }
        EduManager.Instance.questData = data;
        EduManager.Instance.questCurrentQuestionIndex = ids;
        GameObject plane = UIManager.Instance.LoadPlane(PanelEnum.VideoQuestionPanel, LayerEnum.CentreLayer, false);
        plane.GetComponent<VideoQuestionPanel>().Open(ids[0]);
    }
}
