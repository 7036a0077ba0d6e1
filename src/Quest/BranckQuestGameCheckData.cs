namespace Quest
{
    /// <summary>A finished mini game, for the quests that count games: its ranking and which game.</summary>
    public class BranckQuestGameCheckData
    {
        public SocktProtocol.ReceiveRacingRankingData rankingData;
        public MiniGameTypeCheck gameType;

        public BranckQuestGameCheckData(SocktProtocol.ReceiveRacingRankingData rankingData, MiniGameTypeCheck gameType)
        {
            this.rankingData = rankingData;
            this.gameType = gameType;
        }
    }
}
