/*
 * Reports a finished VB game to the quest system. When a current quest has a COORDINATE_VB_JOIN
 * condition, each of its conditions with target type 270001 is routed by quest kind. Main quests
 * go to the server as a FinishTaskRequest through SocketManager, with QuestMainManagement handling
 * the reply. All other quests go through QuestBranchManagement.CheckQuestBranchProgress.
 */
using UnityEngine;
using System.Collections.Generic;
using FenreLin.Event;
using SocktProtocol.WcQuestSystem;
using SocktProtocol;
using Newtonsoft.Json.Linq;

namespace Quest
{
    public class VBGameQuestCheckFunction : QuestLineBase<VBGameQuestCheckFunction>
    {

        public override void Regist()
        {
            base.AddEvent(QuestVBGameCheckType.finishedGame.ToString(), OnFinishedVBGame);
            base.Regist();
        }
        private void OnFinishedVBGame(EventMessage info)
        {
            if (base.CheckQuest(QuestTargetType.COORDINATE_VB_JOIN))
            {
                List<QuestConfigData> currentTypeData = base.GetCurrentQuestData(QuestTargetType.COORDINATE_VB_JOIN);
                if (currentTypeData != null)
                {
                    CheckFinishedVBGame(currentTypeData);
                }
            }
        }

        private void CheckFinishedVBGame(List<QuestConfigData> currentTypeData)
        {
            if (currentTypeData != null)
            {
                for (int i = 0; i < currentTypeData.Count; i++)
                {
                    if (currentTypeData[i].conditions != null)
                    {
                        for (int j = 0; j < currentTypeData[i].conditions.Length; j++)
                        {
                            if (currentTypeData[i].conditions[j].target_type == 270001)
                            {
                                // Quest type is compared with QuestLineType.Main as an int. A main
                                // quest never takes the branch path, so if QuestMainManagement has
                                // no instance, nothing is sent.
                                if ((int)currentTypeData[i].quest_type == (int)QuestLineType.Main)
                                {
                                    if (QuestMainManagement.Instance != null)
                                    {
                                        QuestConfigData mainQuestData = QuestMainManagement.Instance.GetMainQuestDataByID(currentTypeData[i].id);
                                        // The main quest is read again by id, and the request is
                                        // sent only while its status is START.
                                        if (mainQuestData != null && mainQuestData.StatusData != null && (int)mainQuestData.StatusData.status == (int)QuestStatus.START)
                                        {
                                            // Each finished game sends value 1 with target_id 0 to
                                            // WcQuestSystem.checkPoint; the reply goes to
                                            // ChangeMainQuestProgress.
                                            FinishTaskRequest sendAPData = new FinishTaskRequest();
                                            sendAPData.quest_id = mainQuestData.id;
                                            sendAPData.target_id = 0;
                                            sendAPData.user_id = UserManager.current.ID;
                                            sendAPData.target_type = 270001;
                                            sendAPData.value = 1;
                                            SocketManager.Instance.SendNetworkMessage(sendAPData, WcQuestSystem.checkPoint, QuestMainManagement.Instance.ChangeMainQuestProgress);
                                        }
                                    }
                                }
                                else if (QuestBranchManagement.Instance != null)
                                {
                                    JObject sendData = new JObject();
                                    // The branch command is taken from targets at the condition's
                                    // index j and reports amount 1, so targets must be at least as
                                    // long as conditions.
                                    QuestBranch.QuestBranchData data = QuestBranchManagement.Instance.questBranchDataPool.GetData(currentTypeData[i].id);
                                    if (data != null && data.targets != null)
                                    {
                                        sendData["cmd"] = data.targets[j].cmd;
                                        sendData["quest_id"] = data.id;
                                        sendData["amount"] = 1;
                                        QuestBranchManagement.Instance.CheckQuestBranchProgress(sendData);
                                        WDebug.Log("Task Progress Success 01 ！！！");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
