// The stand-in for the game's servers: the education videos, the quest questions and the help
// videos, from edu.json (beside the --files folder): "videos" (each with its questions, its
// levels and its reward for being watched), "questions" (the quests' questions) and "help" (the
// help topics). The video files and subtitles are files under --files (the server list's
// "videos" entry is http://127.0.0.1:<port>/video). Socket: WcTriviaVideo.getVideoQuestionProgress
// (the videos with the connection's progress), getVideoQuestion (the video's questions in turn),
// answer (right or wrong, the level and its reward; the answers of a level reach its
// rolling_value: the next level), uploadVideoWatchedTime (the number of the video's questions),
// WcOpenQuiz.getOpenQuestion and answer. Web API: Help.getHelpContent.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>The education data; by default edu.json beside the --files folder.</summary>
    public string EduFile;

    private JObject eduConfig;

    /// <summary>Each connection's videos: its progress in each (a copy of the config's video).</summary>
    private readonly Dictionary<Client, JArray> videoProgress = new Dictionary<Client, JArray>();

    /// <summary>How many questions of each video a connection was asked.</summary>
    private readonly Dictionary<Client, Dictionary<int, int>> asked = new Dictionary<Client, Dictionary<int, int>>();

    private JObject EduConfig()
    {
        if (eduConfig == null)
        {
            string file = EduFile ?? Path.Combine(FilesDir ?? ".", "..", "edu.json");
            eduConfig = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        }
        return eduConfig;
    }

    private JArray Videos(Client client)
    {
        lock (videoProgress)
        {
            JArray videos;
            if (!videoProgress.TryGetValue(client, out videos))
            {
                videos = new JArray();
                foreach (JObject video in (JArray)EduConfig()["videos"] ?? new JArray())
                {
                    var copy = (JObject)video.DeepClone();
                    copy.Remove("questions");
                    copy["current_level"] = 1;
                    copy["upgrade_level"] = 2;
                    copy["answered_amount"] = 0;
                    copy["progress"] = 0;
                    videos.Add(copy);
                }
                videoProgress[client] = videos;
            }
            return videos;
        }
    }

    private static JObject FindById(JToken list, int id)
    {
        return ((JArray)list ?? new JArray()).OfType<JObject>().FirstOrDefault(item => (int?)item["id"] == id);
    }

    /// <summary>A question as the client reads it (QuestionData), without its answer; code 0: none.</summary>
    private static JObject QuestionReply(string cmd, JObject question)
    {
        if (question == null)
        {
            return new JObject { { "cmd", cmd }, { "code", 0 } };
        }
        var reply = (JObject)question.DeepClone();
        reply.Remove("answer");
        reply["cmd"] = cmd;
        reply["code"] = 1;
        return reply;
    }

    private static bool IsRight(JObject question, JObject message)
    {
        var answers = message["answer"] as JArray;
        return question != null && answers != null && answers.Count > 0 && (string)answers[0] == (string)question["answer"];
    }

    private void HandleEdu(Client client, string cmd, JObject message)
    {
        switch (cmd)
        {
            case "WcTriviaVideo.getVideoQuestionProgress":
                Send(client, new JObject { { "cmd", cmd }, { "videos", Videos(client) } });
                break;
            case "WcTriviaVideo.getVideoQuestion":
            {
                int videoId = (int?)message["video_id"] ?? 0;
                var questions = (JArray)(FindById(EduConfig()["videos"], videoId) ?? new JObject())["questions"] ?? new JArray();
                JObject question = null;
                if (questions.Count > 0)
                {
                    Dictionary<int, int> counts;
                    lock (asked)
                    {
                        if (!asked.TryGetValue(client, out counts))
                        {
                            counts = asked[client] = new Dictionary<int, int>();
                        }
                        int n;
                        counts.TryGetValue(videoId, out n);
                        counts[videoId] = n + 1;
                        question = (JObject)questions[n % questions.Count];
                    }
                }
                Send(client, QuestionReply(cmd, question));
                break;
            }
            case "WcTriviaVideo.answer":
            {
                int videoId = (int?)message["video_id"] ?? 0;
                JObject config = FindById(EduConfig()["videos"], videoId) ?? new JObject();
                JObject video = FindById(Videos(client), videoId) ?? new JObject();
                bool right = IsRight(FindById(config["questions"], (int?)message["question_id"] ?? 0), message);
                var reply = new JObject { { "cmd", cmd }, { "video_id", videoId }, { "question_id", message["question_id"] }, { "correct", right ? 1 : 2 } };
                lock (videoProgress)
                {
                    int level = (int?)video["current_level"] ?? 1;
                    int answered = ((int?)video["answered_amount"] ?? 0) + (right ? 1 : 0);
                    bool upgrade = right && answered >= ((int?)video["rolling_value"] ?? int.MaxValue) && level < ((int?)video["max_level"] ?? 1);
                    if (upgrade)
                    {
                        level++;
                        answered = 0;
                        video["upgrade_level"] = level + 1;
                        reply["upgrade_level"] = level + 1;
                        reply["upgrade_rolling_value"] = video["rolling_value"];
                        reply["reward"] = config["level_reward"] ?? new JArray();
                    }
                    video["current_level"] = level;
                    video["answered_amount"] = answered;
                    video["progress"] = answered;
                    reply["level"] = level;
                    reply["is_upgrade"] = upgrade ? 1 : 0;
                    reply["answered"] = answered;
                    reply["progress"] = answered;
                }
                Send(client, reply);
                break;
            }
            case "WcTriviaVideo.uploadVideoWatchedTime":
            {
                JObject config = FindById(EduConfig()["videos"], (int?)message["video_id"] ?? 0);
                int amount = config != null && config["questions"] is JArray questions ? questions.Count : 0;
                Send(client, new JObject { { "cmd", cmd }, { "call_back", config == null ? -1 : amount > 0 ? 1 : 0 }, { "question_amount", amount } });
                break;
            }
            case "WcOpenQuiz.getOpenQuestion":
                Send(client, QuestionReply(cmd, FindById(EduConfig()["questions"], (int?)message["question_id"] ?? 0)));
                break;
            case "WcOpenQuiz.answer":
            {
                int questionId = (int?)message["question_id"] ?? 0;
                bool right = IsRight(FindById(EduConfig()["questions"], questionId), message);
                Send(client, new JObject { { "cmd", cmd }, { "question_id", questionId }, { "correct", right ? 1 : 0 } });
                break;
            }
        }
    }

    private string EduApiReply(string cmd)
    {
        return cmd == "Help.getHelpContent" ? ((JArray)EduConfig()["help"] ?? new JArray()).ToString(Formatting.None) : null;
    }
}
