using UnityEngine;

/// <summary>The trade request dialog: it hides when the other player turns out to be busy.</summary>
public class TradeRequestUI : MonoBehaviour
{
    public static TradeRequestUI instance;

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

    public void HideDialog()
    {
        gameObject.SetActive(false);
    }
}
