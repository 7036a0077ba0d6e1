/// <summary>
/// The main game modes; None (0) is the state before any mode has started.
/// </summary>
public enum MainGameModule
{
    None,
    Lobby
}
