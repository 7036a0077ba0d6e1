using UnityEngine;

namespace AnsweringSystem
{
    /// <summary>
    /// 答题流程
    /// </summary>
    public enum AnswerQuestionState
    {
        /// <summary>
        /// Zero is the default, so a new state reads as nobody answering.
        /// </summary>
        NoAnswer = 0,//无人答题
        InAnswer = 1,//答题中
        FinishAnswer = 2//完成答题
    }



}
