// The stand-in for the game's servers: the quests. Each user gets the quest lines of quests.json
// (beside the --files folder) on the first ask, with each quest's status and progress; the web API
// answers the quest list (WcQuest.getUserQuestList) and whether a model is the user's
// (WcWorldChunk.checkUserUseModel: the config's models are every user's), and the game socket
// accepts a quest (WcQuestSystem.acceptQuest: START to PROGRESS) and counts progress
// (WcQuestSystem.checkPoint: the condition of the target type goes up by one; the branch quests'
// cmds: their condition goes up by the amount; the reply says the condition's new value).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>The quest config; by default quests.json beside the --files folder.</summary>
    public string QuestsFile;

    private JObject questConfig;

    /// <summary>Each user's quest lines, by user id.</summary>
    private readonly Dictionary<int, JArray> userQuests = new Dictionary<int, JArray>();

    private JObject QuestConfig()
    {
        if (questConfig == null)
        {
            string file = QuestsFile ?? Path.Combine(FilesDir ?? ".", "..", "quests.json");
            questConfig = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        }
        return questConfig;
    }

    /// <summary>The user's quest lines as the client reads them (QuestLineData).</summary>
    private JArray UserQuests(int userId)
    {
        lock (userQuests)
        {
            JArray lines;
            if (!userQuests.TryGetValue(userId, out lines))
            {
                lines = new JArray();
                foreach (JObject line in (JArray)QuestConfig()["lines"] ?? new JArray())
                {
                    var quests = new JArray();
                    foreach (JObject quest in (JArray)line["quests"] ?? new JArray())
                    {
                        var copy = (JObject)quest.DeepClone();
                        int count = copy["conditions"] is JArray conditions ? conditions.Count : 0;
                        copy["StatusData"] = new JObject { { "status", copy["status"] ?? 0 }, { "progress", new JArray(new int[count]) } };
                        copy.Remove("status");
                        quests.Add(copy);
                    }
                    lines.Add(new JObject
                    {
                        { "id", line["id"] }, { "type", line["type"] }, { "quest_id", line["quest_id"] }, { "next_quest_id", line["next_quest_id"] },
                        { "questLine", new JObject { { "data", quests }, { "branch_data", line["branch_data"] ?? new JArray() } } },
                    });
                }
                userQuests[userId] = lines;
            }
            return lines;
        }
    }

    private JObject UserQuest(int userId, int questId)
    {
        foreach (JObject line in UserQuests(userId))
        {
            foreach (JObject quest in (JArray)line["questLine"]["data"])
            {
                if ((int)quest["id"] == questId)
                {
                    return quest;
                }
            }
        }
        return null;
    }

    private string QuestApiReply(string cmd, JObject message)
    {
        if (cmd == "WcQuest.getUserQuestList")
        {
            lock (userQuests)
            {
                return UserQuests((int?)message["user_id"] ?? 0).ToString(Formatting.None);
            }
        }
        if (cmd == "WcWorldChunk.checkUserUseModel")
        {
            var models = (JArray)QuestConfig()["models"] ?? new JArray();
            bool owned = models.Any(model => (int)model == ((int?)message["model_id"] ?? 0));
            return new JObject { { "error", owned ? 200 : 404 } }.ToString(Formatting.None);
        }
        return null;
    }

    /// <summary>The quest messages of the game socket; false for any other.</summary>
    private bool HandleQuests(Client client, string cmd, JObject message)
    {
        int userId;
        lock (worldUsers)
        {
            WorldUser user;
            userId = worldUsers.TryGetValue(client, out user) ? user.UserId : 0;
        }
        int questId = (int?)message["quest_id"] ?? 0;
        if (cmd == "WcQuestSystem.acceptQuest")
        {
            lock (userQuests)
            {
                JObject quest = UserQuest(userId, questId);
                int error = quest == null ? 404 : 0;
                if (quest != null && (int)quest["StatusData"]["status"] == 1)
                {
                    quest["StatusData"]["status"] = 2;
                }
                Send(client, new JObject { { "cmd", cmd }, { "quest_id", questId }, { "error", error } });
            }
            return true;
        }
        JObject found;
        lock (userQuests)
        {
            found = message["quest_id"] == null ? null : UserQuest(userId, questId);
        }
        if (cmd != "WcQuestSystem.checkPoint" && !(found != null && IsBranchCmd(questId, cmd)))
        {
            return false;
        }
        lock (userQuests)
        {
            JObject reply = new JObject { { "cmd", cmd }, { "quest_id", questId }, { "condition", -1 }, { "value", 0 } };
            if (found != null)
            {
                var conditions = (JArray)found["conditions"];
                var progress = (JArray)found["StatusData"]["progress"];
                int targetType = (int?)message["target_type"] ?? -1;
                for (int i = 0; i < conditions.Count; i++)
                {
                    if (cmd != "WcQuestSystem.checkPoint" || (int)conditions[i]["target_type"] == targetType)
                    {
                        progress[i] = (int)progress[i] + (cmd == "WcQuestSystem.checkPoint" ? 1 : (int?)message["amount"] ?? 1);
                        reply["condition"] = i;
                        reply["value"] = progress[i];
                        break;
                    }
                }
            }
            Send(client, reply);
        }
        return true;
    }

    /// <summary>True when the cmd is one that the quest's branch data names.</summary>
    private bool IsBranchCmd(int questId, string cmd)
    {
        foreach (JObject line in (JArray)QuestConfig()["lines"] ?? new JArray())
        {
            foreach (JObject data in (JArray)line["branch_data"] ?? new JArray())
            {
                if ((int)data["id"] == questId && ((JArray)data["targets"]).Any(target => (string)target["cmd"] == cmd))
                {
                    return true;
                }
            }
        }
        return false;
    }
}
