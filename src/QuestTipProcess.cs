using SocktProtocol.WcQuestSystem;

/// <summary>
/// The count of quests under way that the quest tip shows.
/// </summary>
public class QuestTipProcess : Singleton<QuestTipProcess>
{
    public int count;

    public void UpdateCount()
    {
        count = QuestProcess.configData == null ? 0 : QuestProcess.configData.data.FindAll(item => item.StatusData != null && item.StatusData.status == QuestStatus.PROGRESS).Count;
    }
}
