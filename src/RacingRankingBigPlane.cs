using SocktProtocol;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The race's ranking for more than six racers: one line each, from the first.</summary>
public class RacingRankingBigPlane : MonoBehaviour
{
    public Text txtList;

    public void InitBigPlanData(ReceiveRacingRankingData rankingData)
    {
        txtList.text = RacingRankingSmallPlane.Lines(rankingData);
        Debug.Log("[RacingRankingBigPlane] " + txtList.text);
    }
}
