using System.Collections.Generic;
using MessagePack;

namespace SocktProtocol.TrivialProtocol
{
    /// <summary>A trivia result: its rows, its layout (0: a player alone) and whether the player won (1).</summary>
    [MessagePackObject(true)]
    public class RankingListData : Cmd
    {
        public List<RankingUserData> ranking_data;
        public int ranking_type;
        public int win;
    }
}
