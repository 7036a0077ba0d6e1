public enum WcBranchQuest
{
    /// <summary>
    /// acceptQuest is 0 and is the default. It is not the same value type as
    /// WcQuestSystem.acceptQuest.
    /// </summary>
    acceptQuest,
    deliverQuest,
    checkQuest,
    sendCheckedQuestResult,
    getBurstOutArticle,
    getBurstOutArticle2,
    OpenTreasureChest,
    quitQuest,
    saveItemToBox
}
