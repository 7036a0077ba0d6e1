/*
 * Drives the battle-royale scene. Awake registers the singleton and shows the outdoor root. Start
 * then loads the game UI, makes sure an input panel exists, hides the indoor root, and requests
 * the player's saved settings and item data; two frames later it wires the room managers to the
 * current room. Saved settings set audio, shadows, camera level and a short fog range, and the
 * first playerUseParachuteOver callback widens the fog and unsubscribes itself. Scene roots are
 * switched by string key or by terrain level, indoor objects live in a position-keyed map, and
 * OnDestroy removes the UI panel and clears the maps.
 */
using System.Collections;
using System.Collections.Generic;
using MapCopySpace;
using UnityEngine;
using FenreLin.BattleRoyale;
using SocktProtocol;
using SocktProtocol.BattleRoyale;
using AnsweringSystem;
using BestHTTP;

public class BattleRoyale3DControl : SingletonBehaviour<BattleRoyale3DControl>
{
	/// <summary>
	/// Instances created by LoadHouse, keyed as name_id; Dictionary.Add throws on a repeated key,
	/// so each name and id pair may be loaded only once.
	/// </summary>
	private Dictionary<string, GameObject> houseDic = new Dictionary<string, GameObject>();

	public GameObject outDoor;

	public GameObject inDoor;

	/// <summary>
	/// Indoor objects keyed by a position string; AddIndoorGameObject overwrites an existing key
	/// instead of adding a second entry.
	/// </summary>
	private Dictionary<string, GameObject> IndoorGameObjectDic = new Dictionary<string, GameObject>();

	/// <summary>
	/// Filled only by LoadHouseConfig; stays null if the config asset is missing.
	/// </summary>
	private List<BrHouseData> houseList;

	public GameObject house;

	public GameObject tree;

	public GameObject chest;

	public GameObject car;

	public GameObject water;

	public GameObject avatar;

	public GameObject world;

	public GameObject ui;

	public GameObject grass;

	public GameObject circle;

	public GameObject townHall;

	public GameObject sky;

	public GameObject buff;

	public GameObject awall;

	public GameObject vwall;

	public GameObject qnpc;

	public GameObject oc;

	public GameObject chunk;

	public GameObject oldChunk;

	public GameObject lowChunk;

	public GameObject mediumChunk;

	public GameObject newChunk;

	public GameObject lodChunk;

	public GameObject lodChunk2;

	public GameObject lodChunk3;

	public GameObject camAnimation;

	private void Awake()
	{
		// Set in Awake, which Unity runs before any Start in the loaded scene, so other components
		// can reach this controller through the singleton from their own Start.
		SingletonBehaviour<BattleRoyale3DControl>.Instance = this;
		outDoor.SetActive(true);
		// -1 leaves the frame rate to the platform default until RequestUserGameSettingData caps
		// it at 60.
		Application.targetFrameRate = -1;
		if (Fps.Instace != null)
		{
			Fps.Instace.CalAverageFps = true;
		}
	}

	protected override void OnDestroy()
	{
		UIManager.Instance.DestroyPlane(PanelEnum.BattleRoyalGameUI);
		SingletonBehaviour<BattleRoyale3DControl>.Instance = null;
		if (Fps.Instace != null)
		{
			Fps.Instace.CalAverageFps = false;
		}
		if (houseDic != null)
		{
			houseDic.Clear();
		}
		if (houseList != null)
		{
			houseList.Clear();
		}
		if (IndoorGameObjectDic != null)
		{
			IndoorGameObjectDic.Clear();
		}
		// Drops the controller's references to these scene objects; the other object fields keep
		// theirs.
		avatar = (ui = (tree = (outDoor = (inDoor = (house = (newChunk = (chest = (car = (water = (world = null))))))))));
		base.OnDestroy();
	}

	/// <summary>
	/// Runs as a coroutine, so each yield return null pushes the remaining steps to a later frame:
	/// the event dispatch happens one frame after setup, and CheckSence one frame after that.
	/// </summary>
	private IEnumerator Start()
	{
		ui = UIManager.Instance.LoadPlane(PanelEnum.BattleRoyalGameUI, "BottomLayer", false);
		// Builds the input panel from its prefab only when no InputManager exists yet; a missing
		// prefab or a failed instantiate is skipped without logging.
		if (!InputManager.HasIntance)
		{
			GameObject original = ResourceManager.Load<GameObject>("Perfabs/UI/Canvas/ZenretecInputPanel");
			if (original != null)
			{
				GameObject gameObject = (GameObject)Object.Instantiate(original);
				if (gameObject != null)
				{
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.position = Vector3.zero;
				}
			}
		}
		// The scene starts with only the outdoor root active, matching Awake.
		inDoor.SetActive(false);
		ZenretecCreate.main.SetCurrentModule();
		UpdateBRConfig();
		yield return null;
		EventDispatcher.Instance.DispatchEvent(CommonEventType.Prop_Menu_Forbidden, new PMEventData(false, false));
		yield return null;
		CheckSence();
		// Fixes the time of day at 13 when a TOD_Time instance exists.
		if (TOD_Time.main != null)
		{
			TOD_Time.main.SetStaticTime(13f);
		}
		if (!SingletonBehaviour<BRNPCSManager>.hasInstance)
		{
			SingletonBehaviour<BRNPCSManager>.Instance.Regist(base.transform);
		}
	}

	/// <summary>
	/// The settings request is skipped when no user is logged in; PropManager initialisation is
	/// passed as the delegate to ItemManager.InitData, so it runs when that call invokes it.
	/// </summary>
	private void UpdateBRConfig()
	{
		if (UserManager.current != null)
		{
			PhpManager.main.GetUserGameSettingData(UserManager.current.ID, RequestUserGameSettingData);
		}
		ItemManager.main.InitData(delegate
		{
			PropManager.Instance.InitData(null);
		});
	}

	private void RequestUserGameSettingData(string txt)
	{
		// A null or empty response leaves every setting at its current value.
		if (txt != null && txt != string.Empty)
		{
			GameSettingData gameSettingData = Json.DeserializeJson<GameSettingData>(txt);
			if (gameSettingData != null)
			{
				AudioUISettings.SetMusicVolume(gameSettingData.music_vlume);
				AudioUISettings.SetSFXVolume(gameSettingData.sfx_vlume);
				VideoUISettings.SetBRShadowType((LightShadows)gameSettingData.shadow_type_value);
				VideoUISettings.SetCameraLevel(gameSettingData.view_distances);
				// Shadow distance and fog are fixed values here, not read from the saved data; the
				// 90 to 140 fog range stays until OnParachuteOver widens it.
				QualitySettings.shadowDistance = 25f;
				RenderSettings.fog = true;
				RenderSettings.fogStartDistance = 90f;
				RenderSettings.fogEndDistance = 140f;
				// Subscribes only after the settings parse, so without saved settings the fog is
				// never widened and the frame rate stays at the -1 set in Awake.
				CharacterControl.playerUseParachuteOver = (UnityEngine.Events.UnityAction<int>)System.Delegate.Combine(CharacterControl.playerUseParachuteOver, new UnityEngine.Events.UnityAction<int>(OnParachuteOver));
				Application.targetFrameRate = 60;
				if (Fps.Instace != null)
				{
					Fps.Instace.ShowOrHideTargetfps();
				}
			}
		}
	}

	private void OnParachuteOver(int uid)
	{
		RenderSettings.fog = true;
		RenderSettings.fogStartDistance = 1100f;
		RenderSettings.fogEndDistance = 1300f;
		// Removing a new delegate for the same target and method detaches this subscription,
		// because delegate equality compares target and method; the handler therefore runs once
		// per subscription.
		CharacterControl.playerUseParachuteOver = (UnityEngine.Events.UnityAction<int>)System.Delegate.Remove(CharacterControl.playerUseParachuteOver, new UnityEngine.Events.UnityAction<int>(OnParachuteOver));
	}

	private void CheckSence()
	{
		// Only the BattleRoyale module initialises the room; the coordinates are fixed values
		// packed into the config passed to Init3D.
		if (ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.BattleRoyale)
		{
			GameInstanceConfigData gameInstanceConfigData = new GameInstanceConfigData();
			gameInstanceConfigData.x = 2217;
			gameInstanceConfigData.y = 100;
			gameInstanceConfigData.z = -363;
			Init3D(gameInstanceConfigData);
		}
	}

	private void Init3D(GameInstanceConfigData data)
	{
		// Nothing is registered without a BRPlayerManager, because the room id comes from it; each
		// manager below is registered only if its instance exists.
		if (SingletonBehaviour<BRPlayerManager>.Instance != null)
		{
			int roomId = SingletonBehaviour<BRPlayerManager>.Instance.RoomId;
			if (SingletonBehaviour<BRChestManager>.Instance != null)
			{
				SingletonBehaviour<BRChestManager>.Instance.RegisterMultiPlayerChestFunction(roomId);
			}
			if (SingletonBehaviour<BattleRoyaleBackPackManager>.Instance != null)
			{
				SingletonBehaviour<BattleRoyaleBackPackManager>.Instance.RegisterBackPackFunction(roomId);
			}
			// Chat also needs the team id, so it is registered only when room info is available;
			// the town hall registration takes no room id.
			if (SingletonBehaviour<BattleRoyaleChatManager>.Instance != null && Singleton<BattleRoyaleManager>.Instance != null && Singleton<BattleRoyaleManager>.Instance.roomInfo != null)
			{
				SingletonBehaviour<BattleRoyaleChatManager>.Instance.RegisterBattleRoyaleChatFunction(roomId, Singleton<BattleRoyaleManager>.Instance.roomInfo.myTeamId);
			}
			if (SingletonBehaviour<BattleRoyaleItemManager>.Instance != null)
			{
				SingletonBehaviour<BattleRoyaleItemManager>.Instance.RegisterItemBoxFunction(roomId);
			}
			if (SingletonBehaviour<BRTownhallControl>.Instance != null)
			{
				SingletonBehaviour<BRTownhallControl>.Instance.RegisterTownhallFunction();
			}
			if (Singleton<AnsweringSystemManagement>.Instance != null)
			{
				Singleton<AnsweringSystemManagement>.Instance.RegisterAnswerSystemManagement(roomId);
			}
		}
	}

	private void LoadHouseConfig()
	{
		// On success houseList is replaced; when the asset is missing, the failure is logged and
		// houseList keeps its previous value.
		string text = "Config/BattleRoyale/BrHouseConfig";
		TextAsset textAsset = ResourceManager.Load<TextAsset>(text);
		if (textAsset != null)
		{
			houseList = Json.DeserializeJson<List<BrHouseData>>(textAsset.text);
		}
		else
		{
			Debug.Log("Read config file " + text + " failed!!!");
		}
	}

	private void LoadHouse(BrHouseData data)
	{
		// The prefab path is the world model path plus BattleRoyale/House/ and the house name; a
		// missing prefab logs a warning and adds nothing.
		string text = World.modelPath + "BattleRoyale/House/" + data.name;
		GameObject gameObject = ResourceManager.Load<GameObject>(text);
		if (gameObject == null)
		{
			Debug.LogWarning("[BattleRoyale3DControl.LoadHouse] Can't found:" + text);
			return;
		}
		// Key and object name, e.g. name tower with id 7 gives tower_7.
		string text2 = data.name + "_" + data.id;
		gameObject = (GameObject)Object.Instantiate(gameObject);
		// Parented under the house root when that is set, so SetGameObjectState("house") toggles
		// it too; otherwise it stays at the scene root.
		if (house != null)
		{
			gameObject.transform.parent = house.transform;
		}
		gameObject.transform.name = text2;
		gameObject.transform.position = data.GetPosition();
		gameObject.transform.eulerAngles = data.GetEulerAngles();
		houseDic.Add(text2, gameObject);
	}

	public static int GetDefaultDirtHeight(int x, int z)
	{
		// The first noise value picks the scale for the second noise call: its integer quotient by
		// 1000 is a power of 10, and its remainder, when above 100, multiplies the scale by that
		// remainder divided by 100.
		int noise = TerrainGen.GetNoise(x, 0, z, 0.0042f, 2000);
		float num = 8E-06f * (float)Mathf.Pow(10f, noise / 1000);
		int num2 = noise % 1000;
		// Example: noise 1250 gives 1250/1000 = 1, so num = 8e-6 * 10 = 8e-5; 1250 % 1000 = 250 is
		// above 100, so num becomes 8e-5 * 2.5 = 2e-4. With noise 50 the exponent is 0 and 50 is
		// not above 100, so num stays 8e-6.
		if (num2 > 100)
		{
			num *= (float)num2 / 100f;
		}
		// The height is the sum of the noise scaled by num, with 100 as its last argument, and a
		// second noise that uses the terrain ground height.
		return TerrainGen.GetNoise(x, 0, z, num, 100) + TerrainGen.GetNoise(x, 0, z, 0.0041f, TerrainConfig.terrainGroundHeight);
	}

	/// <summary>
	/// Switches one scene root by key; unknown keys do nothing and null fields are skipped, while
	/// npc, map and wc go through singletons with no null check.
	/// </summary>
	public void SetGameObjectState(string type, bool state)
	{
		switch (type)
		{
		case "chunk":
			if (chunk != null)
			{
				chunk.SetActive(state);
			}
			break;
		case "house":
			if (house != null)
			{
				house.SetActive(state);
			}
			break;
		case "tree":
			if (tree != null)
			{
				tree.SetActive(state);
			}
			break;
		case "chest":
			if (chest != null)
			{
				chest.SetActive(state);
			}
			break;
		case "car":
			if (car != null)
			{
				car.SetActive(state);
			}
			break;
		case "water":
			if (water != null)
			{
				water.SetActive(state);
			}
			break;
		case "avatar":
			if (avatar != null)
			{
				avatar.SetActive(state);
			}
			break;
		case "ui":
			if (ui != null)
			{
				ui.SetActive(state);
			}
			break;
		case "world":
			if (world != null)
			{
				world.SetActive(state);
			}
			break;
		case "grass":
			if (grass != null)
			{
				grass.SetActive(state);
			}
			break;
		case "circle":
			if (circle != null)
			{
				circle.SetActive(state);
			}
			break;
		case "town":
			if (townHall != null)
			{
				townHall.SetActive(state);
			}
			break;
		case "sky":
			if (sky != null)
			{
				sky.SetActive(state);
			}
			break;
		case "buff":
			if (buff != null)
			{
				buff.SetActive(state);
			}
			break;
		case "awall":
			if (awall != null)
			{
				awall.SetActive(state);
			}
			break;
		case "vwall":
			if (vwall != null)
			{
				vwall.SetActive(state);
			}
			break;
		case "qnpc":
			if (qnpc != null)
			{
				qnpc.SetActive(state);
			}
			break;
		case "oc":
			if (oc != null)
			{
				oc.SetActive(state);
			}
			break;
		case "npc":
			SingletonBehaviour<BRNPCSManager>.Instance.gameObject.SetActive(state);
			break;
		case "map":
			RoomMiniMap.Instance.gameObject.SetActive(state);
			break;
		case "wc":
			ZenretecCreate.main.gameObject.SetActive(state);
			break;
		// The all key leaves out chunk, avatar, ui, world and wc, so those keep their current
		// state.
		case "all":
			if (house != null)
			{
				house.SetActive(state);
			}
			if (tree != null)
			{
				tree.SetActive(state);
			}
			if (chest != null)
			{
				chest.SetActive(state);
			}
			if (car != null)
			{
				car.SetActive(state);
			}
			if (water != null)
			{
				water.SetActive(state);
			}
			if (grass != null)
			{
				grass.SetActive(state);
			}
			if (circle != null)
			{
				circle.SetActive(state);
			}
			if (townHall != null)
			{
				townHall.SetActive(state);
			}
			if (sky != null)
			{
				sky.SetActive(state);
			}
			if (buff != null)
			{
				buff.SetActive(state);
			}
			if (awall != null)
			{
				awall.SetActive(state);
			}
			if (vwall != null)
			{
				vwall.SetActive(state);
			}
			if (qnpc != null)
			{
				qnpc.SetActive(state);
			}
			if (oc != null)
			{
				oc.SetActive(state);
			}
			SingletonBehaviour<BRNPCSManager>.Instance.gameObject.SetActive(state);
			RoomMiniMap.Instance.gameObject.SetActive(state);
			break;
		}
	}

	/// <summary>
	/// Only 1 enables the camera animation; 0 and any other value disable it, and nothing happens
	/// unless both camAnimation and a main camera exist.
	/// </summary>
	public void SetCamAnimation(int type)
	{
		if (camAnimation != null && Camera.main != null)
		{
			bool flag = false;
			switch (type)
			{
			case 0:
				flag = false;
				break;
			case 1:
				flag = true;
				break;
			}
			camAnimation.SetActive(flag);
			Animator component = camAnimation.GetComponent<Animator>();
			if (component != null)
			{
				// Keeps the Animator's enable parameter in step with the object's active state.
				component.SetBool("enable", flag);
			}
		}
	}

	/// <summary>
	/// Values 1 to 7 activate exactly one terrain root and deactivate the other six, in the order
	/// old, low, medium, new, lod, lod2, lod3; e.g. 5 shows only lodChunk. 0 and values outside 1
	/// to 7 change nothing.
	/// </summary>
	public void SetTerrainType(int type)
	{
		switch (type)
		{
		case 0:
			break;
		case 1:
			if (oldChunk != null)
			{
				oldChunk.SetActive(true);
			}
			if (lowChunk != null)
			{
				lowChunk.SetActive(false);
			}
			if (mediumChunk != null)
			{
				mediumChunk.SetActive(false);
			}
			if (newChunk != null)
			{
				newChunk.SetActive(false);
			}
			if (lodChunk != null)
			{
				lodChunk.SetActive(false);
			}
			if (lodChunk2 != null)
			{
				lodChunk2.SetActive(false);
			}
			if (lodChunk3 != null)
			{
				lodChunk3.SetActive(false);
			}
			break;
		case 2:
			if (oldChunk != null)
			{
				oldChunk.SetActive(false);
			}
			if (lowChunk != null)
			{
				lowChunk.SetActive(true);
			}
			if (mediumChunk != null)
			{
				mediumChunk.SetActive(false);
			}
			if (newChunk != null)
			{
				newChunk.SetActive(false);
			}
			if (lodChunk != null)
			{
				lodChunk.SetActive(false);
			}
			if (lodChunk2 != null)
			{
				lodChunk2.SetActive(false);
			}
			if (lodChunk3 != null)
			{
				lodChunk3.SetActive(false);
			}
			break;
		case 3:
			if (oldChunk != null)
			{
				oldChunk.SetActive(false);
			}
			if (lowChunk != null)
			{
				lowChunk.SetActive(false);
			}
			if (mediumChunk != null)
			{
				mediumChunk.SetActive(true);
			}
			if (newChunk != null)
			{
				newChunk.SetActive(false);
			}
			if (lodChunk != null)
			{
				lodChunk.SetActive(false);
			}
			if (lodChunk2 != null)
			{
				lodChunk2.SetActive(false);
			}
			if (lodChunk3 != null)
			{
				lodChunk3.SetActive(false);
			}
			break;
		case 4:
			if (oldChunk != null)
			{
				oldChunk.SetActive(false);
			}
			if (lowChunk != null)
			{
				lowChunk.SetActive(false);
			}
			if (mediumChunk != null)
			{
				mediumChunk.SetActive(false);
			}
			if (newChunk != null)
			{
				newChunk.SetActive(true);
			}
			if (lodChunk != null)
			{
				lodChunk.SetActive(false);
			}
			if (lodChunk2 != null)
			{
				lodChunk2.SetActive(false);
			}
			if (lodChunk3 != null)
			{
				lodChunk3.SetActive(false);
			}
			break;
		case 5:
			if (oldChunk != null)
			{
				oldChunk.SetActive(false);
			}
			if (lowChunk != null)
			{
				lowChunk.SetActive(false);
			}
			if (mediumChunk != null)
			{
				mediumChunk.SetActive(false);
			}
			if (newChunk != null)
			{
				newChunk.SetActive(false);
			}
			if (lodChunk != null)
			{
				lodChunk.SetActive(true);
			}
			if (lodChunk2 != null)
			{
				lodChunk2.SetActive(false);
			}
			if (lodChunk3 != null)
			{
				lodChunk3.SetActive(false);
			}
			break;
		case 6:
			if (oldChunk != null)
			{
				oldChunk.SetActive(false);
			}
			if (lowChunk != null)
			{
				lowChunk.SetActive(false);
			}
			if (mediumChunk != null)
			{
				mediumChunk.SetActive(false);
			}
			if (newChunk != null)
			{
				newChunk.SetActive(false);
			}
			if (lodChunk != null)
			{
				lodChunk.SetActive(false);
			}
			if (lodChunk2 != null)
			{
				lodChunk2.SetActive(true);
			}
			if (lodChunk3 != null)
			{
				lodChunk3.SetActive(false);
			}
			break;
		case 7:
			if (oldChunk != null)
			{
				oldChunk.SetActive(false);
			}
			if (lowChunk != null)
			{
				lowChunk.SetActive(false);
			}
			if (mediumChunk != null)
			{
				mediumChunk.SetActive(false);
			}
			if (newChunk != null)
			{
				newChunk.SetActive(false);
			}
			if (lodChunk != null)
			{
				lodChunk.SetActive(false);
			}
			if (lodChunk2 != null)
			{
				lodChunk2.SetActive(false);
			}
			if (lodChunk3 != null)
			{
				lodChunk3.SetActive(true);
			}
			break;
		}
	}

	public void ResetMyPosition()
	{
		// Resets the local player with its own zenretec object and info, using TeamType.Team.
		SingletonBehaviour<BRPlayerManager>.Instance.ResetPlayerPosition(SingletonBehaviour<BRPlayerManager>.Instance.myZenretec, SingletonBehaviour<BRPlayerManager>.Instance.myInfo, TeamType.Team);
	}

	public void AddIndoorGameObject(string pos, GameObject obj)
	{
		if (IndoorGameObjectDic.ContainsKey(pos))
		{
			IndoorGameObjectDic[pos] = obj;
		}
		else
		{
			IndoorGameObjectDic.Add(pos, obj);
		}
	}

	public GameObject GetIndoorGameObject(string pos)
	{
		// Returns null for an unknown key instead of throwing.
		if (IndoorGameObjectDic.ContainsKey(pos))
		{
			return IndoorGameObjectDic[pos];
		}
		return null;
	}

	public void SetIndoorGameobjectState(bool state)
	{
		// Applies the state to every stored indoor object, whatever its key.
		foreach (KeyValuePair<string, GameObject> item in IndoorGameObjectDic)
		{
			item.Value.SetActive(state);
		}
	}
}
