/*
 * Reports video events to branch quests. watchVideo is checked against quests with a
 * QUESTION_VIDEO condition, and answerVideoQuestion against quests with a COORDINATE_OPEN_VIDEO
 * condition. Both paths match each condition's target_id to the video ID and send a JObject with
 * amount 1 through QuestBranchManagement.CheckQuestBranchProgress. They differ only in the payload
 * type they accept and in the extra field they send.
 */
using UnityEngine;
using System.Collections.Generic;
using FenreLin.Event;
using SocktProtocol.WcQuestSystem;
using SocktProtocol;
using Newtonsoft.Json.Linq;

namespace Quest
{
    public class QuestWatchVideo : QuestLineBase<QuestWatchVideo>
    {
        public override void Regist()
        {
            base.AddEvent(QuestWatchVideoType.watchVideo.ToString(), OnWatchVideoCheck);
            base.AddEvent(QuestWatchVideoType.answerVideoQuestion.ToString(), OnAnswerVideoQuestionCheck);
            base.Regist();
        }
        private void OnAnswerVideoQuestionCheck(EventMessage info)
        {
            if (base.CheckQuest(QuestTargetType.COORDINATE_OPEN_VIDEO))
            {
                List<QuestConfigData> currentTypeData = base.GetCurrentQuestData(QuestTargetType.COORDINATE_OPEN_VIDEO);
                // A payload that is not AnsweredBackData becomes null through the as cast, and the
                // event is ignored.
                AnsweredBackData answeredBackData = info != null ? info.Data as AnsweredBackData : null;
                if (info != null && answeredBackData != null && currentTypeData != null)
                {
                    CheckAnswerVideoQuestion(currentTypeData, answeredBackData);
                }
            }
        }

        private void CheckAnswerVideoQuestion(List<QuestConfigData> currentTypeData, AnsweredBackData answeredBackData)
        {
            if (currentTypeData != null)
            {
                for (int i = 0; i < currentTypeData.Count; i++)
                {
                    if (currentTypeData[i].conditions != null)
                    {
                        for (int j = 0; j < currentTypeData[i].conditions.Length; j++)
                        {
                            // One answer advances every current quest whose condition names this
                            // video, not only the first match.
                            if (currentTypeData[i].conditions[j].target_id == answeredBackData.video_id && QuestBranchManagement.Instance != null)
                            {
                                JObject sendData = new JObject();
                                QuestBranch.QuestBranchData data = QuestBranchManagement.Instance.questBranchDataPool.GetData(currentTypeData[i].id);
                                if (data != null && data.targets != null)
                                {
                                    sendData["cmd"] = data.targets[j].cmd;
                                    sendData["quest_id"] = data.id;
                                    // The answer path sends the video ID itself rather than an
                                    // item.
                                    sendData["video_id"] = answeredBackData.video_id;
                                    sendData["amount"] = 1;
                                    QuestBranchManagement.Instance.CheckQuestBranchProgress(sendData);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void OnWatchVideoCheck(EventMessage info)
        {
            if (base.CheckQuest(QuestTargetType.QUESTION_VIDEO))
            {
                List<QuestConfigData> currentTypeData = base.GetCurrentQuestData(QuestTargetType.QUESTION_VIDEO);
                // Only a boxed int counts, so Data = 42 gives videoId 42. A long, string or null
                // payload becomes 0 and, like any ID not above zero, is ignored on the next line.
                int videoId = info != null && info.Data is int ? (int)info.Data : 0;
                if (info != null && videoId > 0 && currentTypeData != null)
                {
                    CheckWatchVedio(currentTypeData, videoId);
                }
            }
        }
        private void CheckWatchVedio(List<QuestConfigData> currentTypeData, int vedioId)
        {
            if (currentTypeData != null)
            {
                for (int i = 0; i < currentTypeData.Count; i++)
                {
                    if (currentTypeData[i].conditions != null)
                    {
                        for (int j = 0; j < currentTypeData[i].conditions.Length; j++)
                        {
                            if (currentTypeData[i].conditions[j].target_id == vedioId && QuestBranchManagement.Instance != null)
                            {
                                JObject sendData = new JObject();
                                QuestBranch.QuestBranchData data = QuestBranchManagement.Instance.questBranchDataPool.GetData(currentTypeData[i].id);
                                if (data != null && data.targets != null)
                                {
                                    sendData["cmd"] = data.targets[j].cmd;
                                    sendData["quest_id"] = data.id;
                                    // For a watch, item_id comes from the quest's own target entry
                                    // at index j, not from the event, so targets needs at least as
                                    // many entries as conditions.
                                    sendData["item_id"] = data.targets[j].item_id;
                                    sendData["amount"] = 1;
                                    QuestBranchManagement.Instance.CheckQuestBranchProgress(sendData);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
