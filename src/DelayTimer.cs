using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race screen's network delay: the last UDP heartbeat's round trip in ms, or that the
/// connection is lost.
/// </summary>
public class DelayTimer : MonoBehaviour
{
    public static DelayTimer Instance;

    public Text txtDelay;

    public int Delay { get; private set; }
    public bool IsDisConnect { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void SetDelayTimer(int ms)
    {
        Delay = ms;
        IsDisConnect = false;
        if (txtDelay != null)
        {
            txtDelay.text = ms + "ms";
        }
    }

    public void DisConnect()
    {
        IsDisConnect = true;
        if (txtDelay != null)
        {
            txtDelay.text = "--";
        }
    }
}
