public enum WcWorthRanking
{
    /// <summary>
    /// getUserTeamWorth is 0 and is the default.
    /// </summary>
    getUserTeamWorth,
    getMyWorth,
    getMyBusinesses,
    getUserTeacherState
}
