using com.tencent.pandora;
using MobileSDK;
using UI.BattleRoyale;
using UI.BottomNew;
using UI.BottomNew.BrBackPack;
using UnityEngine;
using TencentBattleResultStatus;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenretecColor;
using ZenretecUtility;
using FenreLin.BattleRoyale;
using ZenretecFilter;
using ZenretecProtocol;
using XNetTransfer;
using ZenretecItem;
using ZenretecResources;
using ZenretecSoundManage;
using ZenretecUtility._3D;
using FenreLin.Systems;
using ZenretecTools;
using SocktProtocol;
using FenreLin.Shops;
using ZenretecMath;
using FenreLin.Mayor.TaskManager;
using BestHTTP;
using AccountSpace;

/// <summary>
/// State of one player's backpack in the match, keyed by user and backpack id with its level and
/// capacity figures.
/// </summary>
public class BattleRoyaleBackPackPlayerData
{
	public int user_id;

	public int backpack_id;

	public int backpackLevel;

	public float backpackNumber;

	public float currentCapacity;

	public GameObject backpackObj;

	/// <summary>
	/// The finalizer only drops the reference; it does not destroy the GameObject.
	/// </summary>
	~BattleRoyaleBackPackPlayerData()
	{
		backpackObj = null;
	}
}
