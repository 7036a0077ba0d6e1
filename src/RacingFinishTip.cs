using SocktProtocol;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The race's reward: the rank and the coins won; its button goes back to the world.</summary>
public class RacingFinishTip : MonoBehaviour
{
    public Text txtRanking;
    public Text txtCoins;
    public Button btnOk;

    public void IntiReward(ReceiveRacingRewardsData data)
    {
        txtRanking.text = data.ranking.ToString();
        txtCoins.text = (data.coins + data.extra_coins).ToString();
        Debug.Log("[RacingFinishTip] ranking " + data.ranking + ", coins " + txtCoins.text);
        btnOk.onClick.AddListener(() => ZenretecCreate.main.GotoTargetModule(ZenretecCreate.Module.Zenretec3D));
    }
}
