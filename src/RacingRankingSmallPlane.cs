using System.Text;
using SocktProtocol;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The race's ranking for up to six racers: one line each, from the first.</summary>
public class RacingRankingSmallPlane : MonoBehaviour
{
    public Text txtList;

    public void InitSmallPlanData(ReceiveRacingRankingData rankingData)
    {
        txtList.text = Lines(rankingData);
        Debug.Log("[RacingRankingSmallPlane] " + txtList.text);
    }

    /// <summary>"1. user 1001 best lap 12.3 s, 20 coins" a racer.</summary>
    public static string Lines(ReceiveRacingRankingData rankingData)
    {
        StringBuilder lines = new StringBuilder();
        for (int i = 0; i < rankingData.list.Count; i++)
        {
            RacingRankingData row = rankingData.list[i];
            row.rankingNumber = i + 1;
            lines.Append(row.rankingNumber + ". user " + row.user_id + " best lap " + row.best_lap_time.ToString("0.0") + " s, " + row.coins + " coins\n");
        }
        return lines.ToString().TrimEnd('\n');
    }
}
