public enum WcMiniGame
{
    /// <summary>
    /// getSkiGameQuestion is 0 and is the default.
    /// </summary>
    getSkiGameQuestion,
    getQuestionConfig,
    getDialogue,
    getRobotIds,
    answerRewards
}
