/// <summary>
/// Holds the user's own avatar (me).
/// </summary>
public class CharacterControl : SingletonBehaviour<CharacterControl>
{
    public ZenretecPlayer me;
}
