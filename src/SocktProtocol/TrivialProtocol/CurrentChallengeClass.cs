/*
 * Data for the trivia challenge mode: local state for the challenge in progress, question and
 * ranking lists, and request and reply messages. CurrentChallengeClass is built on the client
 * through its constructor, which works out the total time from the question count. The
 * question-list and ranking classes carry no MessagePack attribute. The classes marked
 * MessagePackObject(true) extend Cmd and use their field names as map keys, so renaming one of
 * those fields changes the keys on the wire.
 */
using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.TrivialProtocol
{
    /// <summary>
    /// Tracks one challenge on this client. The constructor never sets correctCount or errorCount,
    /// so both start at zero and whoever handles answers has to update them.
    /// </summary>
    public class CurrentChallengeClass
    {
        public int targetId;
        public int challengeId;
        public TrivialChallengeType type;
        public double startTime;
        public int correctCount;
        public int errorCount;
        public int totalTime;
        public int totalQuestionCount;
        public int answerTime;
        public int hostIntegral;
        public int guestIntegral;
        public bool isHost;

        public CurrentChallengeClass(int targetid, int challengeid, double starttime, TrivialChallengeType _type
            , int questionCount, int answertime, int hostInge, int guestInge, bool _isHost)
        {
            targetId = targetid;
            challengeId = challengeid;
            startTime = starttime;
            type = _type;
            totalQuestionCount = questionCount;
            answerTime = answertime;
            // For example, 10 questions with an answer time of 15 gives 150, in whatever unit
            // answertime uses. The value is computed once here and does not follow later changes
            // to totalQuestionCount or answerTime.
            totalTime = questionCount * answertime;
            hostIntegral = hostInge;
            guestIntegral = guestInge;
            isHost = _isHost;
        }
    }

    /// <summary>
    /// Pairs a command name with a numeric callback id.
    /// </summary>
    public class RequestCallback
    {
        public string cmd;
        public int callback_id;
    }

    /// <summary>
    /// Wraps a list of Question records. The list stays null until something assigns it.
    /// </summary>
    public class GetQuestionListClass
    {
        public List<Question> questions;

        /// <summary>
        /// Drops the questions reference when the object is finalized; the list is left intact.
        /// </summary>
        ~GetQuestionListClass()
        {
            if (questions != null)
            {
                questions = null;
            }
        }
    }

    public class MemberRankingClass
    {
        public int user_id;
        public int total;
        public int correct;
        public int coins;
    }

    /// <summary>
    /// Adds a float spend_time to the per-member fields. TeamRankingClass declares its own int
    /// spend_time, so the two values are not the same type.
    /// </summary>
    public class RankingClass : MemberRankingClass
    {
        public float spend_time;
    }

    /// <summary>
    /// Per-user ranking for one challenge and type. It declares cmd itself instead of inheriting it
    /// from Cmd.
    /// </summary>
    public class RankingListClass
    {
        public string cmd;
        public int challenge_id;
        public int type;
        public List<RankingClass> ranking;

        /// <summary>
        /// Drops the ranking reference on finalization; the list is left intact.
        /// </summary>
        ~RankingListClass()
        {
            if (ranking != null)
            {
                ranking = null;
            }
        }
    }



    /// <summary>
    /// Team totals together with per-member entries. The member entries use the base
    /// MemberRankingClass, so they carry no spend_time.
    /// </summary>
    public class TeamRankingClass
    {
        public int correct;
        public int question_total;
        public int team_id;
        public int spend_time;
        public int coins;       
        public List<MemberRankingClass> users_ranking;

        /// <summary>
        /// Drops the users_ranking reference on finalization; the list is left intact.
        /// </summary>
        ~TeamRankingClass()
        {
            if (users_ranking != null)
            {
                users_ranking = null;
            }
        }
    }

    public class TeamRankingListClass
    {
        public string cmd;
        public int challenge_id;
        public int type;
        public List<TeamRankingClass> ranking;

        /// <summary>
        /// Drops the ranking reference on finalization; the list is left intact.
        /// </summary>
        ~TeamRankingListClass()
        {
            if (ranking != null)
            {
                ranking = null;
            }
        }

    }


    [MessagePackObject(true)]
    public class ChallengeIdAndTypeClass : Cmd
    {
        public int challenge_id;
        public int type;
    }
    /// <summary>
    /// Starts a new game against online_user_id with question_amount questions.
    /// </summary>
    [MessagePackObject(true)]
    public class RequestStartNewGameClass : Cmd
    {
        public int online_user_id;
        public int question_amount;
    }
    [MessagePackObject(true)]
    public class RequestChallengeIdClass : Cmd
    {
        public int challenge_id;
    }
    /// <summary>
    /// Reply to a start request, giving an error code, both participants, the challenge id and the
    /// question count.
    /// </summary>
    [MessagePackObject(true)]
    public class RequestStartCallbackClass : Cmd
    {
        public int error;
        public int sender;
        public int target;
        public int challenge_id;
        public int question_amount;
    }
    /// <summary>
    /// One answer to one question. The answer is a plain int, as Question.correct_option is.
    /// </summary>
    [MessagePackObject(true)]
    public class AnswerQuestionClass : Cmd
    {
        public int challenge_id;
        public int question_id;
        public int answer;
        public int type;
        public int cost_time;
    }


    /// <summary>
    /// Does not extend Cmd, so it has no command name of its own and travels inside question lists.
    /// </summary>
    [MessagePackObject(true)]
    public class Question
    {
        public int id;
        public string question;
        public string option1;
        public string option2;
        public string option3;
        public string option4;
        public int correct_option;
    }
    /// <summary>
    /// Melee challenge with start and end times stored as doubles.
    /// </summary>
    [MessagePackObject(true)]
    public class MeleeChallengeClass : Cmd
    {
        public int id;
        public double time_start;
        public double time_end;
        public int stats;
        public int already_join;
    }
    [MessagePackObject(true)]
    public class TeamChallengeClass : Cmd
    {
        public int challenge_id;
        public int sender_id;
        public int target_id;
        public double time_start;
    }
    /// <summary>
    /// Adds host_team, guest_team and already_join to the fields TeamChallengeClass carries.
    /// </summary>
    [MessagePackObject(true)]
    public class GetLastTeamChallengeCallbackClass : Cmd
    {
        public int challenge_id;
        public int sender_id;
        public int target_id;

        public int host_team;
        public int guest_team;
        public double time_start;
        public int already_join;
    }


}
