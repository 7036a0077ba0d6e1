/// <summary>
/// 排行榜面板类型
/// </summary>
public enum raceRankingPlane
{
    /// <summary>
    /// Values start at zero, so an uninitialised field selects the big racing panel.
    /// </summary>
    RacingBigRankingPlane = 0,
    RacingSmallRankingPlane = 1,
    OtherRankingPlane = 2
}
