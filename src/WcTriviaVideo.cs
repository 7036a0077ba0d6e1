public enum WcTriviaVideo
{
    /// <summary>
    /// getVideoQuestionProgress is 0 and is the default.
    /// </summary>
    getVideoQuestionProgress,
    answer,
    getNextLevelReward,
    uploadVideoWatchedTime
}
