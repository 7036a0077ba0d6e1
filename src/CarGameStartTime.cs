using System;
using System.Collections;
using SocktProtocol;
using UnityEngine;

/// <summary>
/// The race's clocks and end panels: the finish countdown that starts when the first racer is
/// through (the others have that many seconds left), and the ranking panels under RacingUI.
/// </summary>
public class CarGameStartTime : MonoBehaviour
{
    public static CarGameStartTime Instance;

    /// <summary>Milliseconds left on the finish countdown (0 when none runs).</summary>
    public int remaining;

    private Coroutine finishTimer;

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

    /// <summary>Counts down the seconds, then calls timeOut.</summary>
    public void MillisecondTimer(int seconds, Action timeOut)
    {
        if (finishTimer != null)
        {
            StopCoroutine(finishTimer);
        }
        finishTimer = StartCoroutine(FinishTimer(seconds, timeOut));
    }

    IEnumerator FinishTimer(int seconds, Action timeOut)
    {
        Debug.Log("[CarGameStartTime] finish countdown " + seconds + " s");
        float end = Time.time + seconds;
        while (Time.time < end)
        {
            remaining = (int)((end - Time.time) * 1000);
            yield return null;
        }
        remaining = 0;
        finishTimer = null;
        timeOut();
    }

    public void StopFinishTimePlane(string planeName)
    {
        if (finishTimer != null)
        {
            StopCoroutine(finishTimer);
            finishTimer = null;
            Debug.Log("[CarGameStartTime] " + planeName + " stopped");
        }
        remaining = 0;
    }

    /// <summary>The big ranking panel, or the small one for the other kinds, under RacingUI, filled with the ranking.</summary>
    public void CreateRaceRankingPlane(ReceiveRacingRankingData rankingData, raceRankingPlane plane)
    {
        bool big = plane == raceRankingPlane.RacingBigRankingPlane;
        GameObject gameObj = ResourceManager.Load<GameObject>(big ? "Panel/RacingRankingBigPlane" : "Panel/RacingRankingSmallPlane");
        if (gameObj == null)
        {
            return;
        }
        gameObj = Instantiate(gameObj);
        GameObject racingUI = GameObject.Find("RacingUI");
        if (racingUI != null)
        {
            gameObj.transform.SetParent(racingUI.transform);
        }
        if (big)
        {
            gameObj.GetComponent<RacingRankingBigPlane>().InitBigPlanData(rankingData);
        }
        else
        {
            gameObj.GetComponent<RacingRankingSmallPlane>().InitSmallPlanData(rankingData);
        }
    }
}
