/*
 * Enums for the guide quest flow: first-level commands naming quest actions or panels, quest
 * state, quest type codes and second-level button commands.
 */
namespace GuideQuestSystem
{
    /// <summary>
    /// 一级命令
    /// </summary>
    public enum FirstCmdType
    {
        updateQuestProgress = 0,
        GetNextQuest = 1,
        FinishedQuest = 2,
        SaveRewardMedolToServer = 3,
        GetRewardMedolFormServer = 4,
        NinjiaDialogPlane = 5,
        OpenCommonTipsPlane = 6,
        NinjaQuestNPCPlane = 7,
        NinjaQuestRewardPlane = 8,
        VideoPlayerPanel = 9,
        VideoQuestionPanel = 10
    }

    /// <summary>
    /// 引导任务状态
    /// </summary>
    public enum GuideQuestState
    {
        init = 0,
        working = 1,
        finished = 2
    }

    /// <summary>
    /// 引导任务类型
    /// </summary>
    public enum GuideQuestType
    {
        /// <summary>
        /// Values are fixed codes, not indexes, and are not in rising order: videoQuestion (51001)
        /// lies between video and answerQuestion.
        /// </summary>
        item = 1000,
        coordinate = 20000,
        video = 40001,
        answerQuestion = 130001,
        videoQuestion = 51001
    }

    /// <summary>
    /// 二级命令
    /// </summary>
    public enum secondCmdType
    {
        /// <summary>
        /// non (0) stands for no button.
        /// </summary>
        non = 0,
        yesBtn = 1,
        noBtn = 2,
        laterBtn = 3
    }
}
