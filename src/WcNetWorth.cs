public enum WcNetWorth
{
    /// <summary>
    /// getAssetsRanking is 0 and is the default.
    /// </summary>
    getAssetsRanking,
    totalAssets,
    globalRanking,
    getTotalAssetByUserId,
    UserNetWorthRanking,
    teamNetWorthRanking,
    myTeamNetWorthRanking
}
