using UnityEngine;

/// <summary>
/// Drives the start after the managers are added; mLogic is the start-up step now running.
/// </summary>
public class GameManager : SingletonBehaviour<GameManager>
{
    public StartUpLogic mLogic;

    void Awake()
    {
        Instance = this;
        Debug.Log("[GameManager] added");
    }

    public void DoLogic(StartUpLogic logic)
    {
        mLogic = logic;
        Debug.Log("[GameManager.DoLogic] " + logic);
    }

    public void DoLogic(int logic)
    {
        DoLogic((StartUpLogic)logic);
    }
}
