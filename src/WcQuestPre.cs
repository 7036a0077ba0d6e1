public enum WcQuestPre
{
    /// <summary>
    /// This is the only member, with value 0.
    /// </summary>
    sendCheckedQuestPreResult
}
