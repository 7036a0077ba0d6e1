public enum WcOpenQuiz
{
    /// <summary>
    /// getOpenQuestion is 0 and is the default.
    /// </summary>
    getOpenQuestion,
    answer,
    getQuestionByIds
}
