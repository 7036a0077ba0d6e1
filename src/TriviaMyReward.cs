using UnityEngine;
using UnityEngine.UI;

/// <summary>The player's own row of a trivia result: score, time left, the rank's coins and all coins.</summary>
public class TriviaMyReward : MonoBehaviour
{
    public Text score;
    public Text restTime;
    public Text rankCoins;
    public Text totalCoins;
    public Text experience;

    public void ShowMyReward(int _score, int _restTime, int _rankCoins, int _totalCoins, int _experience)
    {
        score.text = _score.ToString();
        restTime.text = _restTime.ToString();
        rankCoins.text = "x" + _rankCoins;
        totalCoins.text = "x" + _totalCoins;
        if (experience != null)
        {
            experience.text = _experience.ToString();
        }
    }
}
