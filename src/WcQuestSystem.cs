public enum WcQuestSystem
{
    /// <summary>
    /// The values are implicit from 0. acceptQuest is the default.
    /// </summary>
    acceptQuest,
    checkPoint,
    finishedQuest,
    resetQuestByLine,
    getParentUserIds,
    acceptIndependentQuest,
    startQuest,
    updateQuestData,
    jumpQuest,
    notifyHaveNewQuest,
    startHotCheck,
    canPlayQuest,
    notifyRefreshDailyTask
}
