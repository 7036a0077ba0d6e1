public enum TeamType
{
    /// <summary>
    /// None is -1, so default(TeamType) is Random (0), not None.
    /// </summary>
    None = -1,
    Random = 0,
    Team = 1,
    Alone = 2
}
