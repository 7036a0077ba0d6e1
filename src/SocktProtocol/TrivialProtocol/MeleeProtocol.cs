using MessagePack;

namespace SocktProtocol.TrivialProtocol
{
    /// <summary>Joins or leaves the melee (WcTrivialGame.joinMelee / cancelMelee).</summary>
    [MessagePackObject(true)]
    public class RequestJoinMeleeClass : Cmd
    {
        public int challenge_id;
    }

    /// <summary>The join's reply: error 200 when user_id has joined.</summary>
    [MessagePackObject(true)]
    public class JoinCallbackClass : Cmd
    {
        public int error;
        public int user_id;
    }

    /// <summary>The cancel's reply, and the push that starts the melee: its questions and seconds for each.</summary>
    [MessagePackObject(true)]
    public class ReceiveMeleeClass : Cmd
    {
        public int error;
        public int challenge_id;
        public int question_amount;
        public int each_time;
    }

    /// <summary>The reply of WcTrivialGame.checkTimeIsUp: 1 when the melee's time has come.</summary>
    [MessagePackObject(true)]
    public class CheckMeleeTimeIsUpCallbackClass : Cmd
    {
        public int time_is_up;
    }
}
