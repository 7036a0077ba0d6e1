/*
 * Turns a stall-stand-time event into branch quest progress for QuestStallStand. For each current
 * COORDINATE_STAND quest, every condition of type 110001 sends one progress message through
 * QuestBranchManagement, carrying the seconds from the event.
 */
using System.Collections.Generic;
using FenreLin.Event;
using Newtonsoft.Json.Linq;

namespace Quest
{
    public partial class QuestStallStand
    {
        /// <summary>
        /// The time a stall has stood (an int, in seconds) counts toward each stall condition.
        /// </summary>
        private void OnBuildingStallStandTime(EventMessage info)
        {
            if (info == null || !(info.Data is int) || !base.CheckQuest(QuestTargetType.COORDINATE_STAND))
            {
                return;
            }
            List<QuestConfigData> currentTypeData = base.GetCurrentQuestData(QuestTargetType.COORDINATE_STAND);
            for (int i = 0; currentTypeData != null && i < currentTypeData.Count; i++)
            {
                QuestBranch.QuestBranchData data = QuestBranchManagement.Instance.questBranchDataPool.GetData(currentTypeData[i].id);
                // The branch data's targets are read with the same index j as the quest's
                // conditions, so its targets array must line up with conditions.
                for (int j = 0; currentTypeData[i].conditions != null && j < currentTypeData[i].conditions.Length; j++)
                {
                    if (currentTypeData[i].conditions[j].target_type == 110001 && data != null && data.targets != null)
                    {
                        JObject sendData = new JObject();
                        sendData["cmd"] = data.targets[j].cmd;
                        sendData["quest_id"] = data.id;
                        // The event's seconds go out as they are and are not added to stored
                        // progress: a stall that has stood 90 s sends amount 90.
                        sendData["amount"] = (int)info.Data;
                        QuestBranchManagement.Instance.CheckQuestBranchProgress(sendData);
                    }
                }
            }
        }
    }
}
