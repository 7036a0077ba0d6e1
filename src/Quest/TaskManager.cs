/*
 * Holds the quest lists that every quest-line checker queries, and starts and stops those
 * checkers. Regist refreshes the two static lists from server data, then calls Regist on each
 * QuestLineBase singleton; Dispose disposes them and clears the lists. currentQuestDataList holds
 * only quests in START status and answers lookups by condition target type. allQuestDataList also
 * keeps quests without status and answers premise-condition lookups. Both Get methods fill and
 * return one shared buffer list.
 */
using System.Collections.Generic;
using UnityEngine;
using Quest;
using SocktProtocol;
using SocktProtocol.WcQuestSystem;

namespace Quest
{
    public class TaskManager : Singleton<TaskManager>
    {
        /// <summary>
        /// Static, so every reference to the manager sees the same lists, and they persist until
        /// cleared.
        /// </summary>
        public static List<QuestConfigData> currentQuestDataList = new List<QuestConfigData>();
        public static List<QuestConfigData> allQuestDataList = new List<QuestConfigData>();
        /// <summary>
        /// Both Get methods reuse this buffer and clear it on each call, so an earlier result
        /// changes when either method runs again.
        /// </summary>
        private List<QuestConfigData> currentSameTypeQuestDataList = new List<QuestConfigData>();

        public void Regist(List<QuestConfigData> dataList, List<QuestConfigData> allQuestData = null)
        {
            // The data is loaded before any quest line registers, so it is already in place when
            // their handlers first run.
            UpdataAboutQuest(dataList, allQuestData);
            QuestLineBase<QuestChat>.instance.Regist();
            QuestLineBase<QuestBuyItem>.instance.Regist();
            QuestLineBase<QuestSellItem>.instance.Regist();
            QuestLineBase<QuestStallStand>.instance.Regist();
            QuestLineBase<QuestPlantSeed>.instance.Regist();
            QuestLineBase<QuestMakeJuice>.instance.Regist();
            QuestLineBase<QuestHarvestSeed>.instance.Regist();
            QuestLineBase<QuestGameInstanceDigMine>.instance.Regist();
            QuestLineBase<QuestGameInstanceCatchPirates>.instance.Regist();
            QuestLineBase<QuestNewNPCDialog>.instance.Regist();
            QuestLineBase<QuestFinishOtherQuest>.instance.Regist();
            QuestLineBase<QuestCheckPlayerLevel>.instance.Regist();
            QuestLineBase<QuestPutItemIntoNPCChest>.instance.Regist();
            QuestLineBase<QuestGameInstanceBlueprint>.instance.Regist();

            QuestLineBase<QuestBRGame>.instance.Regist();
            QuestLineBase<QuestMakeItemInFactory>.instance.Regist();
            QuestLineBase<QuestGetOtherItem>.instance.Regist();
            QuestLineBase<QuestOpenDubaiDonatePlane>.instance.Regist();
            QuestLineBase<QuestCatchPiratesInWorld>.instance.Regist();
            QuestLineBase<QuestDigMineInWorld>.instance.Regist();
            QuestLineBase<VBGameQuestCheckFunction>.instance.Regist();
            QuestLineBase<QuestCheckAccpetNewQuest>.instance.Regist();
            QuestLineBase<QuestWatchVideo>.instance.Regist();
            QuestLineBase<QuestUseItem>.instance.Regist();
        }


        /// <summary>
        /// allQuestData defaults to null, which refreshes only the current list and keeps the
        /// previous full list.
        /// </summary>
        public void UpdataAboutQuest(List<QuestConfigData> processDataList, List<QuestConfigData> allQuestData = null)
        {
            UpdateAboutCurrentProcessData(processDataList);
            UpdateAllQuestData(allQuestData);
        }

        private void UpdateAllQuestData(List<QuestConfigData> allDataList)
        {
            // Null or empty input returns before Clear, so the old contents stay; only a non-empty
            // list replaces them.
            if (allDataList != null)
            {
                if (allDataList.Count > 0)
                {
                    allQuestDataList.Clear();
                    for (int i = 0; i < allDataList.Count; i++)
                    {
                        // A quest with StatusData is kept only in START; one without StatusData is
                        // always kept. For example, inputs with START, no status and another
                        // status keep the first two.
                        if (allDataList[i].StatusData != null)
                        {
                            if (allDataList[i].StatusData.status == QuestStatus.START)
                            {
                                if (allQuestDataList == null)
                                {
                                    allQuestDataList = new List<QuestConfigData>();
                                }
                                allQuestDataList.Add(allDataList[i]);
                            }
                        }
                        else
                        {
                            if (allQuestDataList == null)
                            {
                                allQuestDataList = new List<QuestConfigData>();
                            }
                            allQuestDataList.Add(allDataList[i]);
                        }

                    }
                }
            }
        }

        private void UpdateAboutCurrentProcessData(List<QuestConfigData> dataList)
        {
            // Cleared before the null check, so null or empty input leaves the list empty, unlike
            // UpdateAllQuestData.
            currentQuestDataList.Clear();
            if (dataList != null)
            {
                if (dataList.Count > 0)
                {
                    for (int i = 0; i < dataList.Count; i++)
                    {
                        // Quests without StatusData are dropped here, whereas the full list keeps
                        // them.
                        if (dataList[i].StatusData != null && dataList[i].StatusData.status == SocktProtocol.WcQuestSystem.QuestStatus.START)
                        {
                            if (currentQuestDataList == null)
                            {
                                currentQuestDataList = new List<QuestConfigData>();
                            }
                            currentQuestDataList.Add(dataList[i]);
                        }
                    }
                }
            }
        }

        public override void Dispose()
        {
            QuestLineBase<QuestFriend>.instance.Dispose();
            QuestLineBase<QuestBuyItem>.instance.Dispose();
            QuestLineBase<QuestChat>.instance.Dispose();
            QuestLineBase<QuestSellItem>.instance.Dispose();
            QuestLineBase<QuestStallStand>.instance.Dispose();
            QuestLineBase<QuestPlantSeed>.instance.Dispose();
            QuestLineBase<QuestMakeJuice>.instance.Dispose();
            QuestLineBase<QuestHarvestSeed>.instance.Dispose();
            QuestLineBase<QuestGameInstanceDigMine>.instance.Dispose();
            QuestLineBase<QuestGameInstanceCatchPirates>.instance.Dispose();
            QuestLineBase<QuestNewNPCDialog>.instance.Dispose();
            QuestLineBase<QuestFinishOtherQuest>.instance.Dispose();
            QuestLineBase<QuestCheckPlayerLevel>.instance.Dispose();
            QuestLineBase<QuestPutItemIntoNPCChest>.instance.Dispose();
            QuestLineBase<QuestGameInstanceBlueprint>.instance.Dispose();

            QuestLineBase<QuestBRGame>.instance.Dispose();
            QuestLineBase<QuestMakeItemInFactory>.instance.Dispose();
            QuestLineBase<QuestOpenDubaiDonatePlane>.instance.Dispose();
            QuestLineBase<QuestGetOtherItem>.instance.Dispose();
            QuestLineBase<QuestCheckAccpetNewQuest>.instance.Dispose();
            QuestLineBase<QuestCatchPiratesInWorld>.instance.Dispose();
            QuestLineBase<VBGameQuestCheckFunction>.instance.Dispose();
            QuestLineBase<QuestDigMineInWorld>.instance.Dispose();
            QuestLineBase<QuestWatchVideo>.instance.Dispose();
            QuestLineBase<QuestUseItem>.instance.Dispose();

            // The lists are cleared rather than replaced, so the static fields keep the same list
            // objects.
            if (allQuestDataList != null)
            {
                allQuestDataList.Clear();
            }
            if (currentQuestDataList != null)
            {
                currentQuestDataList.Clear();
            }
            if (currentSameTypeQuestDataList != null)
            {
                currentSameTypeQuestDataList.Clear();
            }
            base.Dispose();
        }

        public bool CheckQuest(QuestTargetType questType)
        {
            // Compares the enum's int value with each condition's target_type. It returns true on
            // the first match and false when no current quest has such a condition.
            int targetType = (int)questType;
            if (currentQuestDataList != null)
            {
                for (int i = 0; i < currentQuestDataList.Count; i++)
                {
                    if (currentQuestDataList[i].conditions != null)
                    {
                        for (int j = 0; j < currentQuestDataList[i].conditions.Length; j++)
                        {
                            if (currentQuestDataList[i].conditions[j].target_type == targetType)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public bool CheckQuestPremiseTargetCondition(QuestTargetType questType)
        {
            // Runs the same scan over the full list's pre_conditions, comparing
            // premiseConditionType with the enum directly.
            if (allQuestDataList != null)
            {
                for (int i = 0; i < allQuestDataList.Count; i++)
                {
                    if (allQuestDataList[i].pre_conditions != null)
                    {
                        for (int j = 0; j < allQuestDataList[i].pre_conditions.Count; j++)
                        {
                            if (allQuestDataList[i].pre_conditions[j].premiseConditionType == questType)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public List<QuestConfigData> GetCurrentQuestData(QuestTargetType questType)
        {
            int targetType = (int)questType;
            if (currentQuestDataList != null)
            {
                if (currentSameTypeQuestDataList == null)
                {
                    currentSameTypeQuestDataList = new List<QuestConfigData>();
                }
                currentSameTypeQuestDataList.Clear();
                for (int i = 0; i < currentQuestDataList.Count; i++)
                {
                    if (currentQuestDataList[i].conditions != null)
                    {
                        for (int j = 0; j < currentQuestDataList[i].conditions.Length; j++)
                        {
                            // The break adds each quest at most once, even when several of its
                            // conditions match.
                            if (currentQuestDataList[i].conditions[j].target_type == targetType)
                            {
                                currentSameTypeQuestDataList.Add(currentQuestDataList[i]);
                                break;
                            }
                        }
                    }

                }
                // Returns an empty list when nothing matches, and null only when
                // currentQuestDataList itself is null.
                return currentSameTypeQuestDataList;
            }
            return null;
        }

        public List<QuestConfigData> GetCurrentQuestPremiseTargetData(QuestTargetType questType)
        {
            if (allQuestDataList != null)
            {
                if (currentSameTypeQuestDataList == null)
                {
                    currentSameTypeQuestDataList = new List<QuestConfigData>();
                }
                // Shares the buffer with GetCurrentQuestData, so calling one empties the list the
                // other returned earlier.
                currentSameTypeQuestDataList.Clear();
                for (int i = 0; i < allQuestDataList.Count; i++)
                {
                    if (allQuestDataList[i].pre_conditions != null)
                    {
                        for (int j = 0; j < allQuestDataList[i].pre_conditions.Count; j++)
                        {
                            if (allQuestDataList[i].pre_conditions[j].premiseConditionType == questType)
                            {
                                currentSameTypeQuestDataList.Add(allQuestDataList[i]);
                                break;
                            }
                        }
                    }
                }
                return currentSameTypeQuestDataList;
            }
            return null;
        }
    }

    public class QuestDataBase
    {
    }
}
