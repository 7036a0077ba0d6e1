/*
 * Fills one ranking row's text fields from a ranking entry and its position, getting the display
 * name through a callback.
 */
using UnityEngine;
using UnityEngine.UI;


public class RankingListInfo : MonoBehaviour
{
	[SerializeField]
	public Text rankingNum;
	[SerializeField]
	public Text name;
	[SerializeField]
	public Text correctNum;
	[SerializeField]
	public Text wrongNum;
	[SerializeField] public Text rewardCoins;

	void OnDestroy()
	{
		rankingNum = name = correctNum = wrongNum = null;
		rewardCoins = null;
	} // function OnDestroy

	void Start()
	{
	} // function Start

	public void Initilize(SocktProtocol.TrivialProtocol.RankingUserData data, int No)
	{
		// A null entry leaves every field with its previous text.
		if (data == null)
			return;

		rankingNum.text = No.ToString ();
		// The name is set inside this callback; names over eight characters are cut to eight plus
		// "...", so "abcdefghij" shows "abcdefgh...".
		TriviaGame.instance.getUserName (data.user_id, (nickname, id) => {
			if(nickname.Length > 8)
				name.text = nickname.Substring(0, 8) + "...";
			else 
				name.text = nickname;
		}, 0);
		correctNum.text = data.score.ToString();
		wrongNum.text   = data.rest_time.ToString();

		// A reward of 50 coins shows as " x 50".
		rewardCoins.text = " x " + data.rank_coins;
	} // function Initilize

	public void Initilize(SocktProtocol.TrivialProtocol.RankingClass data, int No)
	{
	} // function Initilize
}
