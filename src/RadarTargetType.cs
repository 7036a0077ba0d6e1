/// <summary>
/// Tags radar targets with fixed codes 0 to 3; none, value 0, is the default.
/// </summary>
public enum RadarTargetType
{
    none = 0,
    ChestBox = 1,
    SpawnPoint = 2,
    M3DNpc = 3
}
