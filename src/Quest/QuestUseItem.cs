/*
 * Reports item use to branch quests. On the userItem event, when a current quest has an ITEM_USE
 * condition, the payload is read as CheckProductStatusClass. Every condition naming the used
 * product then sends a progress JObject to QuestBranchManagement.
 */
using UnityEngine;
using System.Collections.Generic;
using FenreLin.Event;
using SocktProtocol.WcQuestSystem;
using SocktProtocol;
using Newtonsoft.Json.Linq;

namespace Quest
{
    public class QuestUseItem : QuestLineBase<QuestUseItem>
    {
        public override void Regist()
        {
            base.AddEvent(QuestUserItemType.userItem.ToString(), OnUseItemCheck);
            base.Regist();
        }
        private void OnUseItemCheck(EventMessage info)
        {
            if (base.CheckQuest(QuestTargetType.ITEM_USE))
            {
                List<QuestConfigData> currentTypeData = base.GetCurrentQuestData(QuestTargetType.ITEM_USE);
                // The as cast turns a payload of another type into null, so such events are
                // dropped without error.
                CheckProductStatusClass productData = info != null ? info.Data as CheckProductStatusClass : null;
                if (QuestBranchManagement.Instance != null)
                {
                    if (info != null && productData != null)
                    {
                        if (currentTypeData != null)
                        {
                            CheckSprayPaintingItem(currentTypeData, productData);
                        }
                    }
                }
            }
        }

        private void CheckSprayPaintingItem(List<QuestConfigData> currentTypeData, CheckProductStatusClass productData)
        {
            if (currentTypeData != null)
            {
                for (int i = 0; i < currentTypeData.Count; i++)
                {
                    if (currentTypeData[i].conditions != null)
                    {
                        for (int j = 0; j < currentTypeData[i].conditions.Length; j++)
                        {
                            // Matching is by target_id against the used product, not by target
                            // type, so one use can advance several quests that name the same
                            // product.
                            if (currentTypeData[i].conditions[j].target_id == productData.product && QuestBranchManagement.Instance != null)
                            {
                                JObject sendData = new JObject();
                                QuestBranch.QuestBranchData data = QuestBranchManagement.Instance.questBranchDataPool.GetData(currentTypeData[i].id);
                                if (data != null && data.targets != null)
                                {
                                    // The command comes from targets at the condition's index j.
                                    // Each use event reports amount 1.
                                    sendData["cmd"] = data.targets[j].cmd;
                                    sendData["quest_id"] = data.id;
                                    sendData["item_id"] = productData.product;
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
