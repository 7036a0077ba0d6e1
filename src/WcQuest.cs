public enum WcQuest
{
    /// <summary>
    /// getQuestCfgByTime is 0 and is the default.
    /// </summary>
    getQuestCfgByTime,
    getUserQuestList,
    getQuestProgress,
    getNextPoints,
    resetQuestStartTime,
    getQuestStartTime
}
