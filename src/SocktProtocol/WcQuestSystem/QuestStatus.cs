namespace SocktProtocol.WcQuestSystem
{
    /// <summary>
    /// A quest's state as the quest list and the accept reply give it.
    /// </summary>
    public enum QuestStatus
    {
        NONE,
        START,
        PROGRESS,
        FINISHED,
        OVER
    }
}
