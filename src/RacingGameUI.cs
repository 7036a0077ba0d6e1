using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race screen: the user's rank among the racers, the lap, the live ranking (user ids from the
/// first), the wrong-way warning and the automatic reset's tip.
/// </summary>
public class RacingGameUI : MonoBehaviour
{
    public static RacingGameUI instance;

    public Text txtRank;
    public Text txtLap;
    public Text txtAutoReset;
    public Text txtRanking;
    public GameObject wrongWayWarning;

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

    public void UpdateRank(int rank, int count)
    {
        string text = rank + "/" + count;
        if (txtRank != null && txtRank.text != text)
        {
            txtRank.text = text;
            Debug.Log("[RacingGameUI] rank " + text);
        }
    }

    /// <summary>Shows the live ranking, a line a racer: "1. user 1001".</summary>
    public void RealTimeRanking(List<int> list)
    {
        if (txtRanking != null)
        {
            txtRanking.text = string.Join("\n", list.Select((id, i) => (i + 1) + ". user " + id));
        }
        Debug.Log("[RacingGameUI] ranking " + string.Join(",", list));
    }

    public void SetWrongWayWarning(bool show)
    {
        if (wrongWayWarning != null && wrongWayWarning.activeSelf != show)
        {
            wrongWayWarning.SetActive(show);
            Debug.Log("[RacingGameUI] wrong way " + show);
        }
    }

    public void SetAutoResetTips(bool show, string tips)
    {
        if (txtAutoReset != null)
        {
            txtAutoReset.text = show ? tips : "";
        }
    }

    public void UpdateLap(int lap, int allLap)
    {
        if (txtLap != null)
        {
            txtLap.text = lap + "/" + allLap;
        }
        Debug.Log("[RacingGameUI] lap " + lap + "/" + allLap);
    }
}
