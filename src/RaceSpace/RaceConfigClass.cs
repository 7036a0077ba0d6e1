namespace RaceSpace
{
    /// <summary>A race's config, which FastUdpServer holds for the race.</summary>
    public class RaceConfigClass
    {
    }
}
