/*
 * Holds one player's backpack state: user and backpack ids, level, number, current capacity and
 * the backpack object, whose reference the finalizer clears.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using FenreLin.BattleRoyale;
using SocktProtocol;
using BestHTTP;

public class BattleRoyaleBackPackPlayerData
{
	public int user_id;

	public int backpack_id;

	public int backpackLevel;

	public float backpackNumber;

	public float currentCapacity;

	public GameObject backpackObj;

	~BattleRoyaleBackPackPlayerData()
	{
		backpackObj = null;
	}
}
