// The stand-in for the game's servers: the trivia melee of the game socket. The settings' "melee"
// ({"id", "start_in" seconds, "question_amount", "each_time"}) schedules one melee, start_in
// seconds after the server starts, on the clock of unix seconds (a new schedule has nobody joined).
// WcTrivialGame.getLastMelee answers it (already_join for the asking connection; with none
// scheduled, an empty reply); joinMelee joins (406 when joined already;
// the reply names the user who joined the world on that connection),
// cancelMelee leaves (407 when not joined); checkTimeIsUp answers whether the start has come, and
// once it has, pushes WcTrivialGame.meleeStart to those who joined.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    /// <summary>The settings' "melee"; null schedules none.</summary>
    private JObject melee;
    private double meleeStart;
    private readonly HashSet<Client> meleeJoined = new HashSet<Client>();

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
        }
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
        }
    }
}
