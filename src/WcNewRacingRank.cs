/// <summary>
/// internal makes this type visible only within its own assembly, unlike the public enums beside
/// it.
/// </summary>
internal enum WcNewRacingRank
{
    getALLCarKindRank
}
