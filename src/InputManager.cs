using UnityEngine;

/// <summary>
/// The input panel's manager (on the ZenretecInputPanel prefab): one at a time, with the stick's
/// move state, run or walk.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager instance;

    public static bool HasIntance
    {
        get { return instance != null; }
    }

    public MoveState moveState = new MoveState();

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

    /// <summary>Whether the stick walks (true) or runs.</summary>
    public class MoveState
    {
        public bool isWalk;

        public void SetRunOrWalk(bool walk)
        {
            isWalk = walk;
        }
    }
}
