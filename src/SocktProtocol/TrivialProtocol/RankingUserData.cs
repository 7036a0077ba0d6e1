using MessagePack;

namespace SocktProtocol.TrivialProtocol
{
    /// <summary>One player's row in a trivia result: the score, the time left, the coins of the rank and in all, and an item won.</summary>
    [MessagePackObject(true)]
    public class RankingUserData
    {
        public int user_id;
        public int score;
        public int rest_time;
        public int rank_coins;
        public int total_coins;
        public int item_id;
        public int item_amount;
    }
}
