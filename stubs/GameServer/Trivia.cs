// The stand-in for the game's servers: the trivia melee of the game socket. The settings' "melee"
// ({"id", "start_in" seconds, "question_amount", "each_time"}) schedules one melee, start_in
// seconds after the server starts, on the clock of unix seconds (a new schedule has nobody joined).
// WcTrivialGame.getLastMelee answers it (already_join for the asking connection; with none
// scheduled, an empty reply); joinMelee joins (406 when joined already;
// the reply names the user who joined the world on that connection),
// cancelMelee leaves (407 when not joined); checkTimeIsUp answers whether the start has come, and
// once it has, pushes WcTrivialGame.meleeStart to those who joined. getQuestions answers the
// melee's question_amount questions of trivia.json (beside the --files folder); each answer is
// checked against its question's correct_option; once all who joined have sent completeChallenge,
// each of them is pushed WcTrivialGame.realTimeIntegralMelee: the ranking of their right answers
// (then the least time spent), 10 coins a right answer. A connection that closes leaves the melee.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>The settings' "melee"; null schedules none.</summary>
    private JObject melee;
    private double meleeStart;
    private readonly HashSet<Client> meleeJoined = new HashSet<Client>();
    private JArray triviaQuestions;
    /// <summary>Each connection's row of the ranking (user_id, total, correct, coins, spend_time) and those done.</summary>
    private readonly Dictionary<Client, JObject> meleeScores = new Dictionary<Client, JObject>();
    private readonly HashSet<Client> meleeDone = new HashSet<Client>();

    private static double UnixNow()
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    /// <summary>Schedules the melee of these settings from now; null schedules none.</summary>
    public void ScheduleMelee(JObject settings)
    {
        melee = settings;
        meleeStart = melee == null ? 0 : UnixNow() + ((double?)melee["start_in"] ?? 0);
        lock (meleeJoined)
        {
            meleeJoined.Clear();
            meleeScores.Clear();
            meleeDone.Clear();
        }
    }

    /// <summary>The melee's questions: the first question_amount of trivia.json.</summary>
    private List<JObject> MeleeQuestions()
    {
        if (triviaQuestions == null)
        {
            string file = Path.Combine(FilesDir ?? ".", "..", "trivia.json");
            triviaQuestions = File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
        }
        return triviaQuestions.Cast<JObject>().Take((int?)melee["question_amount"] ?? 0).ToList();
    }

    private JObject MeleeScore(Client client)
    {
        JObject score;
        if (!meleeScores.TryGetValue(client, out score))
        {
            int userId;
            lock (chatUsers)
            {
                chatUsers.TryGetValue(client, out userId);
            }
            score = new JObject { { "user_id", userId }, { "total", 0 }, { "correct", 0 }, { "coins", 0 }, { "spend_time", 0 } };
            meleeScores[client] = score;
        }
        return score;
    }

    private void HandleTrivia(Client client, string cmd, JObject message)
    {
        if (!cmd.StartsWith("WcTrivialGame."))
        {
            return;
        }
        if (melee == null)
        {
            if (cmd == "WcTrivialGame.getLastMelee")
            {
                Send(client, new JObject { { "cmd", cmd } });
            }
            return;
        }
        int id = (int?)melee["id"] ?? 0;
        bool joined;
        lock (meleeJoined)
        {
            joined = meleeJoined.Contains(client);
        }
        switch (cmd)
        {
            case "WcTrivialGame.getLastMelee":
                Send(client, new JObject { { "cmd", cmd }, { "id", id }, { "time_start", meleeStart }, { "time_end", meleeStart + 600 }, { "already_join", joined ? 1 : 0 } });
                break;
            case "WcTrivialGame.joinMelee":
                lock (meleeJoined)
                {
                    meleeJoined.Add(client);
                }
                WorldUser user;
                lock (worldUsers)
                {
                    worldUsers.TryGetValue(client, out user);
                }
                Send(client, new JObject { { "cmd", cmd }, { "error", joined ? 406 : 200 }, { "user_id", user == null ? 0 : user.UserId } });
                break;
            case "WcTrivialGame.cancelMelee":
                lock (meleeJoined)
                {
                    meleeJoined.Remove(client);
                }
                Send(client, new JObject { { "cmd", cmd }, { "error", joined ? 200 : 407 }, { "challenge_id", id } });
                break;
            case "WcTrivialGame.checkTimeIsUp":
                bool up = UnixNow() >= meleeStart;
                Send(client, new JObject { { "cmd", cmd }, { "time_is_up", up ? 1 : 0 } });
                if (up && joined)
                {
                    Send(client, new JObject
                    {
                        { "cmd", "WcTrivialGame.meleeStart" }, { "error", 200 }, { "challenge_id", id },
                        { "question_amount", (int?)melee["question_amount"] ?? 0 }, { "each_time", (int?)melee["each_time"] ?? 0 },
                    });
                }
                break;
            case "WcTrivialGame.getQuestions":
                Send(client, new JObject { { "cmd", cmd }, { "questions", new JArray(MeleeQuestions()) } });
                break;
            case "WcTrivialGame.answer":
                JObject question = MeleeQuestions().FirstOrDefault(q => (int)q["id"] == ((int?)message["question_id"] ?? 0));
                if (question == null)
                {
                    break;
                }
                lock (meleeJoined)
                {
                    JObject score = MeleeScore(client);
                    score["total"] = (int)score["total"] + 1;
                    if ((int?)message["answer"] == (int)question["correct_option"])
                    {
                        score["correct"] = (int)score["correct"] + 1;
                        score["coins"] = (int)score["coins"] + 10;
                    }
                    score["spend_time"] = (int)score["spend_time"] + ((int?)message["cost_time"] ?? 0);
                }
                break;
            case "WcTrivialGame.completeChallenge":
                lock (meleeJoined)
                {
                    meleeDone.Add(client);
                }
                RankMelee();
                break;
        }
    }

    /// <summary>A connection that closes leaves the melee: it holds back no ranking of the others.</summary>
    private void LeaveMelee(Client client)
    {
        lock (meleeJoined)
        {
            if (!meleeJoined.Remove(client))
            {
                return;
            }
        }
        RankMelee();
    }

    /// <summary>Once all who joined are done, pushes each of them the ranking.</summary>
    private void RankMelee()
    {
        List<Client> ranked;
        JArray ranking;
        lock (meleeJoined)
        {
            if (!meleeJoined.IsSubsetOf(meleeDone))
            {
                return;
            }
            ranked = meleeJoined.ToList();
            ranking = new JArray(ranked.Select(MeleeScore).OrderByDescending(r => (int)r["correct"]).ThenBy(r => (int)r["spend_time"]));
            meleeScores.Clear();
            meleeDone.Clear();
        }
        foreach (Client each in ranked)
        {
            Send(each, new JObject { { "cmd", "WcTrivialGame.realTimeIntegralMelee" }, { "challenge_id", (int?)melee["id"] ?? 0 }, { "type", 1 }, { "ranking", ranking } });
        }
    }
}
