/*
 * configData is null from Start until OnQuestList runs, and again after OnDestroy, so every reader
 * checks it for null. A check-point reply that arrives before the list has loaded changes nothing
 * and still returns true, because ChangeQuestProgress looks up quests only in that pool.
 */
using System.Collections.Generic;
using UnityEngine;
using Quest;
using SocktProtocol;
using SocktProtocol.WcQuestSystem;

/// <summary>
/// The user's quests in the world: asks the web API for the quest lines once the world is
/// entered, holds them, hands the started quests to TaskManager and the lines' current quests to
/// QuestReceiveProcess, and applies the server's check-point replies.
/// </summary>
public class QuestProcess : MonoBehaviour
{
    public class QuestConfigPool
    {
        public List<QuestConfigData> data = new List<QuestConfigData>();

        public QuestConfigData GetData(int id)
        {
            return data.Find(item => item.id == id);
        }
    }

    public static QuestConfigPool configData;
    public static List<QuestLineData> questListread = new List<QuestLineData>();

    private void Start()
    {
        // With no current user, no list is requested, configData stays null, and the quest classes
        // see no quests.
        if (UserManager.current == null)
        {
            return;
        }
        var para = new QuestResPara(Time.realtimeSinceStartup, UserManager.current.ID, PhpManager.api_version, VersionManager.Instance.currentVersion.ToString());
        PhpManager.main.SendProtocol(para, WcQuest.getUserQuestList, OnQuestList);
    }

    private void OnDestroy()
    {
        configData = null;
        questListread = new List<QuestLineData>();
        if (TaskManager.hasInstance)
        {
            TaskManager.Instance.Dispose();
        }
        // OnQuestList only appends to this singleton pool, so clearing it here keeps a second
        // world from holding the first world's branch data twice.
        QuestBranchManagement.Instance.questBranchDataPool.data.Clear();
    }

    private void OnQuestList(string text)
    {
        var lines = Json.DeserializeJson<List<QuestLineData>>(text);
        if (lines == null)
        {
            Debug.LogWarning("[QuestProcess] no quest list: " + text);
            return;
        }
        // The pool is filled completely and only then assigned, so configData is never seen half
        // filled.
        var pool = new QuestConfigPool();
        foreach (var line in lines)
        {
            if (line.questLine == null)
            {
                continue;
            }
            pool.data.AddRange(line.questLine.data);
            QuestBranchManagement.Instance.questBranchDataPool.data.AddRange(line.questLine.branch_data);
        }
        configData = pool;
        questListread = lines;
        Debug.Log("[QuestProcess] " + lines.Count + " quest lines, " + pool.data.Count + " quests");
        TaskManager.Instance.Regist(pool.data, pool.data);
        foreach (var line in lines)
        {
            var current = pool.GetData(line.quest_id);
            if (current == null || current.StatusData == null)
            {
                continue;
            }
            // Only each line's current quest (line.quest_id) is routed. A quest in PROGRESS is
            // resumed, a main quest in any other status goes through CheckOpen, and a branch quest
            // not in progress is left alone.
            if (current.StatusData.status == QuestStatus.PROGRESS)
            {
                QuestReceiveProcess.ReceiveQuest(current);
            }
            else if (current.quest_type == QuestKind.MainLine)
            {
                QuestReceiveProcess.CheckOpen(current.id);
            }
        }
    }

    /// <summary>
    /// The reply to a check point (CheckPointResponse): the condition's new value; a quest whose
    /// conditions are all met is finished.
    /// </summary>
    public static bool ChangeQuestProgress(MsgObject msg)
    {
        var res = msg.ReadObject<CheckPointResponse>();
        var data = configData == null || res == null ? null : configData.GetData(res.quest_id);
        if (data == null || data.conditions == null || data.StatusData == null)
        {
            // An unknown quest or an unreadable reply is dropped, and true is still returned.
            return true;
        }
        if (data.StatusData.progress == null || data.StatusData.progress.Length < data.conditions.Length)
        {
            // A progress array that is too short is grown to one slot per condition and keeps its
            // old values: progress [2] with three conditions becomes [2, 0, 0].
            var progress = new int[data.conditions.Length];
            if (data.StatusData.progress != null)
            {
                data.StatusData.progress.CopyTo(progress, 0);
            }
            data.StatusData.progress = progress;
        }
        // An out-of-range condition index changes nothing, but completion is still checked below.
        if (res.condition >= 0 && res.condition < data.conditions.Length)
        {
            data.StatusData.progress[res.condition] = res.value;
        }
        bool finished = true;
        for (int i = 0; i < data.conditions.Length; i++)
        {
            // With target_amount 3 and 1 and progress [3, 0], finished stays false; a reply
            // setting condition 1 to 1 gives [3, 1] and finishes the quest. A quest with an empty
            // conditions array counts as finished on any reply.
            finished &= data.StatusData.GetConditions(i) >= data.conditions[i].target_amount;
        }
        if (finished)
        {
            data.StatusData.status = QuestStatus.FINISHED;
        }
        Debug.Log("[QuestProcess] quest " + data.id + " condition " + res.condition + " = " + res.value + (finished ? ", finished" : ""));
        return true;
    }
}
