/// <summary>
/// Creates the game's effects; it lives through every scene, as effects play in every module.
/// </summary>
public class EffectManager : SingletonBehaviour<EffectManager>
{
    public void Init()
    {
        DontDestroyOnLoad(gameObject);
    }
}
