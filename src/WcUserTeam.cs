public enum WcUserTeam
{
    /// <summary>
    /// getAllTeam is 0 and is the default.
    /// </summary>
    getAllTeam,
    isBind,
    getTeacherByTeamCode,
    bindTeam
}
