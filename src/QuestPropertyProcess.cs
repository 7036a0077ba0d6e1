/// <summary>
/// The quest that the quest property panel shows, and the panel it was opened from.
/// </summary>
public static class QuestPropertyProcess
{
    public enum FromPanle
    {
        ReceiveQuestPanel,
        QuestSystemPlane
    }

    public static QuestConfigData data;
    public static FromPanle fromPanel;
}
