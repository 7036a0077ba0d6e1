/*
 * Turns stall-stand events into branch-quest progress reports. Each handler first asks the base
 * class whether any current quest has a COORDINATE_STAND condition, and then fetches those quests.
 * For every condition of target type 110001 it looks up the quest in QuestBranchManagement's data
 * pool. It then sends a JObject with the target's cmd and the quest id to
 * CheckQuestBranchProgress.
 */
using UnityEngine;
using System.Collections.Generic;
using FenreLin.Event;
using SocktProtocol.WcQuestSystem;
using SocktProtocol;
using Newtonsoft.Json.Linq;

namespace Quest
{
    public partial class QuestStallStand : QuestLineBase<QuestStallStand>
    {
        public override void Regist()
        {
            base.AddEvent(QuestStallStandType.buildingStallStand.ToString(), OnBuildingStallStand);
            base.AddEvent(QuestStallStandType.putItemInStallStand.ToString(), OnPutItemInStallStand);
            base.AddEvent(QuestStallStandType.buildingStallStandTime.ToString(), OnBuildingStallStandTime);

            base.Regist();
        }
        private void OnPutItemInStallStand(EventMessage info)
        {
            if (base.CheckQuest(QuestTargetType.COORDINATE_STAND))
            {
                List<QuestConfigData> currentTypeData = base.GetCurrentQuestData(QuestTargetType.COORDINATE_STAND);
                if (info != null)
                {
                    // This is a direct cast: a payload of any other non-null type throws
                    // InvalidCastException instead of being skipped.
                    QuestStallGoodsItemData storeItem = (QuestStallGoodsItemData)info.Data;
                    if (currentTypeData != null && storeItem != null)
                    {
                        CheckPutItemInStallStand(currentTypeData, storeItem);
                    }
                }
            }
        }

        private void CheckPutItemInStallStand(List<QuestConfigData> currentTypeData, QuestStallGoodsItemData storeItem)
        {
            if (currentTypeData != null)
            {
                for (int i = 0; i < currentTypeData.Count; i++)
                {
                    if (currentTypeData[i].conditions != null)
                    {
                        for (int j = 0; j < currentTypeData[i].conditions.Length; j++)
                        {
                            // Only conditions of target type 110001 report progress; the quest's
                            // other conditions are ignored here.
                            if (currentTypeData[i].conditions[j].target_type == 110001 && QuestBranchManagement.Instance != null)
                            {
                                JObject sendData = new JObject();
                                QuestBranch.QuestBranchData data = QuestBranchManagement.Instance.questBranchDataPool.GetData(currentTypeData[i].id);
                                if (data != null && data.targets != null)
                                {
                                    // The command is read from targets at the same index j as the
                                    // condition, so targets must line up with conditions and hold
                                    // at least as many entries.
                                    sendData["cmd"] = data.targets[j].cmd;
                                    sendData["quest_id"] = data.id;
                                    sendData["item_id"] = storeItem.itemId;
                                    // Item and amount come from the event payload, so putting 5 of
                                    // one item reports amount 5 for that item.
                                    sendData["amount"] = storeItem.amount;
                                    QuestBranchManagement.Instance.CheckQuestBranchProgress(sendData);
                                }
                            }

                        }
                    }
                }
            }
        }
        private void OnBuildingStallStand(EventMessage info)
        {
            if (base.CheckQuest(QuestTargetType.COORDINATE_STAND))
            {
                List<QuestConfigData> currentTypeData = base.GetCurrentQuestData(QuestTargetType.COORDINATE_STAND);
                // info must be non-null, but its content is never read.
                if (info != null && currentTypeData != null)
                {
                    CheckBuildingStallStand(currentTypeData);
                }
            }
        }

        private void CheckBuildingStallStand(List<QuestConfigData> currentTypeData)
        {
            if (currentTypeData != null)
            {
                for (int i = 0; i < currentTypeData.Count; i++)
                {
                    if (currentTypeData[i].conditions != null)
                    {
                        for (int j = 0; j < currentTypeData[i].conditions.Length; j++)
                        {
                            if (currentTypeData[i].conditions[j].target_type == 110001 && QuestBranchManagement.Instance != null)
                            {
                                JObject sendData = new JObject();
                                QuestBranch.QuestBranchData data = QuestBranchManagement.Instance.questBranchDataPool.GetData(currentTypeData[i].id);
                                if (data != null && data.targets != null)
                                {
                                    sendData["cmd"] = data.targets[j].cmd;
                                    sendData["quest_id"] = data.id;
                                    // No item is sent, and each build event counts as exactly 1.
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
