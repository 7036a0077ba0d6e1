using UnityEngine;

/// <summary>The chain of new-user tasks, while one runs (it keeps the pop-ups waiting).</summary>
public class TaskChainManager : MonoBehaviour
{
    private static TaskChainManager instance;

    public static bool HasInstance
    {
        get { return instance != null; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
