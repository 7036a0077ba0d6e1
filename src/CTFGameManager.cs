/// <summary>
/// The capture-the-flag game; GameID is the room being played, -1 outside a game.
/// </summary>
public class CTFGameManager : SingletonBehaviour<CTFGameManager>
{
    public static int GameID = -1;
}
