/// <summary>
/// The activity running inside a main game mode; None (0) means no activity, so a fresh value
/// never reads as a village battle.
/// </summary>
public enum MainGameChildModule
{
    None,
    VillageBattle
}
