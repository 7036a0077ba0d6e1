using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using SocktProtocol.WcQuestSystem;

/// <summary>
/// The branch quests: those of the quest list, their report data, and their progress, which goes
/// out with each condition's own cmd.
/// </summary>
public class QuestBranchManagement : Singleton<QuestBranchManagement>
{
    public class QuestBranchDataPool
    {
        public List<QuestBranch.QuestBranchData> data = new List<QuestBranch.QuestBranchData>();

        public QuestBranch.QuestBranchData GetData(int id)
        {
            return data.Find(item => item.id == id);
        }
    }

    public QuestBranchDataPool questBranchDataPool = new QuestBranchDataPool();

    /// <summary>Sends a branch quest's progress {cmd, quest_id, …}; the reply is a check point's.</summary>
    public void CheckQuestBranchProgress(JObject sendData)
    {
        SocketManager.Instance.SendNetworkMessage(sendData, QuestProcess.ChangeQuestProgress);
    }

    /// <summary>The branch quests of a line that the user has (with a status).</summary>
    public List<QuestConfigData> GetAllBranchQuestDataByType(int lineType)
    {
        return GetAllBranchQuestDataByType1(lineType).FindAll(item => item.StatusData != null);
    }

    /// <summary>All branch quests of a line.</summary>
    public List<QuestConfigData> GetAllBranchQuestDataByType1(int lineType)
    {
        var list = new List<QuestConfigData>();
        if (QuestProcess.configData != null)
        {
            list.AddRange(QuestProcess.configData.data.FindAll(item => item.quest_type == QuestKind.BranchLine && item.line_type == lineType));
        }
        return list;
    }

    /// <summary>The quests of the list that are under way or can be accepted.</summary>
    public List<QuestConfigData> GetBranchQuestCanUesData(List<QuestConfigData> dataList)
    {
        return dataList.FindAll(item => (item.StatusData != null && item.StatusData.status == QuestStatus.PROGRESS) || CheckQuestCanAcceptById(item.id));
    }

    /// <summary>A branch quest can be accepted while it is in START.</summary>
    public bool CheckQuestCanAcceptById(int id)
    {
        var data = QuestProcess.configData == null ? null : QuestProcess.configData.GetData(id);
        return data != null && data.StatusData != null && data.StatusData.status == QuestStatus.START;
    }
}
