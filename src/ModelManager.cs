using UnityEngine;

/// <summary>
/// The world's models (buildings, stalls). InitState is the state of their loading; -1 means they
/// have to be loaded anew, as after joining the world.
/// </summary>
public class ModelManager : MonoBehaviour
{
    public static ModelManager main;

    public static int InitState { get; private set; } = -1;

    void Awake()
    {
        main = this;
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    public static void ResetInitState(int state)
    {
        InitState = state;
    }
}
