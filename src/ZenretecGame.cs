/// <summary>
/// Which game mode, and which activity inside it, the player is in now; the rules that differ by
/// mode (rooms closed during a village battle, quest triggers) read it.
/// </summary>
public static class ZenretecGame
{
    public static MainGameModule CurrentGameModule { get; set; }

    public static MainGameChildModule ChildModule { get; set; }
}
