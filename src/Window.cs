using UnityEngine;

/// <summary>
/// The base of the game's windows: a UI plane that opens (shows itself) and closes (hides itself,
/// then OnCloseComplete, where a window usually destroys its plane). myPanelName is the plane's
/// name, which UIManager finds its children by.
/// </summary>
public class Window : ZenretecPlane
{
    public PanelEnum myPanelName;

    /// <summary>The trigger in the world that opened this window.</summary>
    public GameObject currentTrigger;

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    public virtual void Open(params object[] args)
    {
        gameObject.SetActive(true);
    }

    public virtual void Close(params object[] args)
    {
        gameObject.SetActive(false);
        OnCloseComplete();
    }

    protected virtual void OnCloseComplete()
    {
    }

    /// <summary>While the window is open, the 3D world and the virtual keyboard take no input.</summary>
    protected void LockInputLimit()
    {
        ZenretecKeyBoard.AddForbid3DScreenEventAnswer(gameObject);
        ZenretecKeyBoard.AddForbidVirtualKeyboardEventAnswer(gameObject);
    }

    protected void UnlockInputLimit()
    {
        ZenretecKeyBoard.Remove3DScreenEventAnswer(gameObject);
        ZenretecKeyBoard.RemoveVirtualKeyboardEventAnswer(gameObject);
    }
}
