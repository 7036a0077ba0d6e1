/*
 * Tracks the client's networked animals and NPC movers. Local ownership drives them in simulation,
 * while others replay samples from the server. Entities are created through CreatAnimal, either
 * from a spawn list or when ChangePostion meets an unknown id, and each spawn is reported to the
 * server. DealAnimalMaster then records which user owns each one. Entities owned by the local user
 * are driven by the once-per-second RandomNewPostion coroutine, and their NPC movers queue path
 * batches into sendPath for that coroutine to flush. Entities owned by anyone else replay queued
 * samples one per frame in Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Avatar3D;

public class AnimalMoveControl : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; NPCMove adds its path batches through it, and
	/// RandomNewPostion passes its ChangePostion as the reply callback.
	/// </summary>
	public static AnimalMoveControl instance;
	/// <summary>
	/// Animals keyed by model id; CreatAnimal adds an id only when it is absent from both this and
	/// npcDictionary.
	/// </summary>
	public Dictionary<int, AnimalMoveInformationClass> animalDictionary = new Dictionary<int, AnimalMoveInformationClass>();
	public Dictionary<int, NpcMoveInformationClass> npcDictionary = new Dictionary<int, NpcMoveInformationClass>();
	/// <summary>
	/// Path batches from locally driven NPC movers, waiting for RandomNewPostion to send them as
	/// one animalMoving message and clear the list.
	/// </summary>
	public List<AnimalMoveProtocol.AnimalMoveData> sendPath = new List<AnimalMoveProtocol.AnimalMoveData>();
	/// <summary>
	/// Cap on locally owned entities moving at once, applied separately to NPCs and to animals in
	/// RandomNewPostion.
	/// </summary>
	public int maxMoveAnimalCount = 10;
	/// <summary>
	/// Per-animal record: master starts at -1 and later holds the owner's user id, idleTime drops
	/// by one per RandomNewPostion tick, and posList queues samples received in ChangePostion.
	/// </summary>
	public class AnimalMoveInformationClass
	{
		public int animalId;
		public int master;
		public int idleTime;
		public List<float[]> posList;
		public Vector3 newPos;
		public RoleControl animal;
		~AnimalMoveInformationClass()
		{
			this.animal = null;
		}
	}
	/// <summary>
	/// NPC counterpart of the animal record; the NPC's idle and move timers live on its NPCMove
	/// component instead.
	/// </summary>
	public class NpcMoveInformationClass
	{
		public int npcId;
		public int master;
		public List<float[]> posList;
		public NPCMove npc;
		~NpcMoveInformationClass()
		{
			this.npc = null;
		}
	}
	void OnDestroy()
	{
		instance = null;
		if (sendPath != null)
		{
			sendPath.Clear();
		}
		if (npcDictionary != null)
		{
			npcDictionary.Clear();
		}
		if (animalDictionary != null)
		{
			animalDictionary.Clear();
		}
	}
	//hide npc fps 測試
	public void HideNPC()
	{
		Debug.Log("hide npc");
		// Iterates a snapshot of the keys; only the NPCs' child objects are hidden, and their
		// entries stay registered.
		List<int> keysCopy = new List<int>(npcDictionary.Keys);
		if (keysCopy != null && keysCopy.Count > 0)
		{
			foreach (int key in keysCopy)
			{
				npcDictionary[key].npc.ShowOrHideAnimalForTest(false);
			}
		}
	}
	public void ShowNPC()
	{
		Debug.Log("show npc");
		List<int> keysCopy = new List<int>(npcDictionary.Keys);
		if (keysCopy != null && keysCopy.Count > 0)
		{
			foreach (int key in keysCopy)
			{
				npcDictionary[key].npc.ShowOrHideAnimalForTest(true);
			}
		}
	}
	/// <summary>
	/// Asks the server to create up to 50 NPC movers around the local player; a count that
	/// int.Parse rejects ends the call without sending anything.
	/// </summary>
	public void SetNpcAround(string countStr)
	{
		Debug.Log("around npc");
		int number = 0;
		try
		{
			number = int.Parse(countStr);
		}
		catch
		{
			return;
		}
		AnimalMoveProtocol.ResetNpcClass resetNpc = new AnimalMoveProtocol.ResetNpcClass();
		ZenretecPlayer player = CharacterManager.main.GetZenretecPlayer(UserManager.current.ID);
		if (player != null)
		{
			// The cast applies before the multiply, so coordinates are truncated to whole units: x
			// = 12.7 gives 12000, and on the next line y = 3.2 becomes 3.7 and then 3000.
			resetNpc.x = (int)player.transform.position.x * 1000;
			resetNpc.y = (int)(player.transform.position.y + 0.5f) * 1000;
			resetNpc.z = (int)player.transform.position.z * 1000;
			resetNpc.model_name = "Farm/NpcMover";
			resetNpc.amount = (number > 50) ? 50 : number;
			// The reply goes to DealNpc, which clears the existing movers; three seconds later
			// WaiteSetForTestBool reports the ones this user owns, and stopping first leaves only
			// one pending wait.
			SocketManager.Instance.SendNetworkMessage<AnimalMoveProtocol.ResetNpcClass>(resetNpc, WcAnimalPos.createNpcMover, DealNpc);
			StopCoroutine("WaiteSetForTestBool");
			StartCoroutine("WaiteSetForTestBool");
		}
	}
	/// <summary>
	/// Removes every NPC mover under this object, then passes the local player's position to
	/// MapManager so the surroundings are refreshed.
	/// </summary>
	private bool DealNpc(MsgObject obj)
	{
		// Unity defers Destroy until the end of the frame, so childCount and the child indices
		// stay stable during this loop.
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform aNpc = transform.GetChild(i);
			string[] colStr = aNpc.name.Split('_');
			if (colStr.Length > 1)
			{
				// Child names follow the path_id pattern set in CreatAnimal, so the second piece
				// is the model id; the id is dropped from npcDictionary for any child, but only
				// NPC mover objects are destroyed.
				int amaId = int.Parse(colStr[1]);
				if (npcDictionary.ContainsKey(amaId))
				{
					npcDictionary.Remove(amaId);
				}
			}
			if (aNpc.name.Contains("Farm/NpcMover"))
			{
				Destroy(aNpc.gameObject);
			}
		}
		ZenretecPlayer skPlayer = CharacterManager.main.GetZenretecPlayer(UserManager.current.ID);
		if (skPlayer != null)
		{
			MapManager.main.UpdateUsersInChunk(skPlayer.transform.position);
		}
		return true;
	}
	/// <summary>
	/// Waits three seconds, then idles every NPC owned by the local user and sends a foundAnimal
	/// report for each with the measured fps.
	/// </summary>
	IEnumerator WaiteSetForTestBool()
	{
		yield return new WaitForSeconds(3.0f);
		List<int> keysCopy = new List<int>(npcDictionary.Keys);
		for (int i = 0; i < keysCopy.Count; i++)
		{
			NpcMoveInformationClass monster = npcDictionary[keysCopy[i]];
			if (monster.master == UserManager.current.ID)
			{
				monster.npc.SetNpcMove(NpcRoleBehavior.Idle);
				AnimalMoveProtocol.FoundAnimalClass protocol = new AnimalMoveProtocol.FoundAnimalClass();
				protocol.model_id = monster.npcId;
				protocol.ping = (int)SocketPing.Instance.PingCount;
				protocol.fps = Fps.fps;
				SocketManager.Instance.SendNetworkMessage<AnimalMoveProtocol.FoundAnimalClass>(protocol, WcAnimalPos.foundAnimal, null);
			}
		}
	}
	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		// createNpcMover replies reach DealNpc through this registration as well as through the
		// callback given in SetNpcAround.
		SocketManager.Instance.RegisterMsgCallBack(WcAnimalPos.control, DealAnimalMaster);
		SocketManager.Instance.RegisterMsgCallBack(WcAnimalPos.animalMoving, ChangePostion);
		SocketManager.Instance.RegisterMsgCallBack(WcAnimalPos.createNpcMover, DealNpc);
		StartCoroutine(RandomNewPostion());
	}
	/// <summary>
	/// Replays each remote-owned entity at one queued sample per frame, so a batch of 50 samples
	/// takes 50 frames; entities still at master -1 count as remote here.
	/// </summary>
	void Update()
	{
		foreach (KeyValuePair<int, AnimalMoveInformationClass> item in animalDictionary)
		{
			if (item.Value.master != UserManager.current.ID)
			{
				if (item.Value.posList.Count > 0)
				{
					item.Value.animal.SetAnimalState(item.Value.posList[0]);
					item.Value.posList.RemoveAt(0);
				}
			}
		}
		foreach (KeyValuePair<int, NpcMoveInformationClass> item in npcDictionary)
		{
			if (item.Value.master != UserManager.current.ID)
			{
				if (item.Value.posList.Count > 0)
				{
					item.Value.npc.SetNpcState(item.Value.posList[0]);
					item.Value.posList.RemoveAt(0);
				}
			}
		}
	}
	/// <summary>
	/// For each non-null model with an unseen id, reuses a cached object or loads and instantiates
	/// the prefab, skipping the model if neither exists, then places it and registers it with
	/// master -1 until DealAnimalMaster names an owner. A known NPC mover id is only moved and
	/// reinitialized, and a known animal id is left as is. Every model that gets past loading ends
	/// with a foundAnimal report.
	/// </summary>
	public void CreatAnimal(AnimalMoveProtocol.AnimalModel[] models)
	{
		if (models != null && models.Length > 0)
		{
			for (int i = 0; i < models.Length; i++)
			{
				if (models[i] != null)
				{
					int model_id = models[i].model_id;
					string model_name = models[i].model_name;
					float[] pos = models[i].pos;
					if (!animalDictionary.ContainsKey(model_id) && !npcDictionary.ContainsKey(model_id))
					{
						string path = World.modelPath + model_name;
						GameObject model = MapCache.GetCacheGameobject(path);
						if (model == null)
						{
							model = ResourceManager.Load<GameObject>(path, false);
							if (model == null)
							{
								continue;
							}
							model = Instantiate(model);
						}
						else
						{
							model.SetActive(true);
						}
						ModelFade.FadeIn(model);
						// The path_id name is what DealNpc parses for the id and what
						// ReleaseAnimal and Clear split to get the cache key back.
						model.name = path + "_" + model_id;
						model.transform.SetParent(transform);
						// Positions arrive in thousandths of a unit: pos [12500, 3000, -4200]
						// places the model at (12.5, 3.01, -4.2), the 0.01 lifting it slightly.
						model.transform.position = new Vector3(pos[0] / 1000, pos[1] / 1000 + 0.01f, pos[2] / 1000);
						if (model_name == "Farm/NpcMover")
						{
							NpcMoveInformationClass npcMoveInformation = new NpcMoveInformationClass();
							npcMoveInformation.master = -1;
							NPCMove npcClass = model.GetComponent<NPCMove>();
							npcMoveInformation.npc = npcClass;
							npcMoveInformation.npcId = model_id;
							npcMoveInformation.posList = new List<float[]>();
							npcDictionary.Add(model_id, npcMoveInformation);
							npcMoveInformation.npc.Initialize(model_id);
						}
						else
						{
							AnimalMoveInformationClass animalMoveInformation = new AnimalMoveInformationClass();
							animalMoveInformation.master = -1;
							RoleControl animalClass = model.GetComponent<RoleControl>();
							animalMoveInformation.animal = animalClass;
							animalMoveInformation.animalId = model_id;
							animalMoveInformation.posList = new List<float[]>();
							animalDictionary.Add(model_id, animalMoveInformation);
							animalMoveInformation.animal.Initialize(model_id);
						}
					}
					else
					{
						if (model_name == "Farm/NpcMover")
						{
							npcDictionary[model_id].npc.gameObject.transform.position = new Vector3(pos[0] / 1000, pos[1] / 1000 + 0.01f, pos[2] / 1000);
							npcDictionary[model_id].npc.Initialize(model_id);
						}
					}
					AnimalMoveProtocol.FoundAnimalClass protocol = new AnimalMoveProtocol.FoundAnimalClass();
					protocol.model_id = model_id;
					protocol.ping = (int)SocketPing.Instance.PingCount;
					if (model_name == "Farm/NpcMover")
					{
						// NPC reports carry a fixed fps of 10000 instead of the measured Fps.fps
						// sent for animals.
						protocol.fps = 10000;
					}
					else
					{
						protocol.fps = Fps.fps;
					}
					SocketManager.Instance.SendNetworkMessage<AnimalMoveProtocol.FoundAnimalClass>(protocol, WcAnimalPos.foundAnimal, null);
				}
			}
		}
	}
	public delegate bool NeedRemove(GameObject obj);
	/// <summary>
	/// Gathers matching ids first and releases them afterwards, because ReleaseAnimal removes
	/// entries and changing a Dictionary inside its own foreach throws InvalidOperationException.
	/// </summary>
	public void DestroyAnimal(NeedRemove needRemove)
	{
		List<int> removeList = new List<int>();
		foreach (KeyValuePair<int, AnimalMoveInformationClass> item in animalDictionary)
		{
			if (needRemove(item.Value.animal.gameObject))
			{
				removeList.Add(item.Key);
			}
		}
		for (int i = 0; i < removeList.Count; i++)
		{
			ReleaseAnimal(removeList[i]);
		}
	}
	/// <summary>
	/// The entry is removed and the server told at once, while the object is deactivated and
	/// returned to MapCache under its path only when the fade-out callback runs.
	/// </summary>
	private void ReleaseAnimal(int animalId)
	{
		ModelFade.FadeOut(animalDictionary[animalId].animal.gameObject, delegate (GameObject model) {
			string[] colStr = model.name.Split('_');
			model.SetActive(false);
			MapCache.AddCacheGameobject(colStr[0], model);
		});
		animalDictionary.Remove(animalId);
		AnimalMoveProtocol.CancelAnimal protocol = new AnimalMoveProtocol.CancelAnimal();
		protocol.model_id = animalId;
		SocketManager.Instance.SendNetworkMessage<AnimalMoveProtocol.CancelAnimal>(protocol, WcAnimalPos.releaseAnimal, null);
	}
	/// <summary>
	/// Returns every animal to MapCache immediately, without a fade or a releaseAnimal message; NPC
	/// movers are not touched.
	/// </summary>
	public void Clear()
	{
		foreach (KeyValuePair<int, AnimalMoveInformationClass> item in animalDictionary)
		{
			GameObject gObj = item.Value.animal.gameObject;
			string[] colStr = gObj.name.Split('_');
			gObj.SetActive(false);
			MapCache.AddCacheGameobject(colStr[0], gObj);
		}
		animalDictionary.Clear();
	}
	/// <summary>
	/// Records the owner named by the server in whichever dictionary holds the id. RoleControl gets
	/// the owner id itself, whereas NPCMove gets only whether that owner is the local user, which
	/// switches its own simulation on or off.
	/// </summary>
	private bool DealAnimalMaster(MsgObject txt)
	{
		AnimalMoveProtocol.FoundAnimalCallbackClass response = txt.ReadObject<AnimalMoveProtocol.FoundAnimalCallbackClass>(true);
		if (response != null)
		{
			if (animalDictionary.ContainsKey(response.model_id))
			{
				AnimalMoveInformationClass animal = animalDictionary[response.model_id];
				animal.master = response.user_id;
				animal.animal.onMaster = animal.master;
			}
			if (npcDictionary.ContainsKey(response.model_id))
			{
				NpcMoveInformationClass npc = npcDictionary[response.model_id];
				npc.master = response.user_id;
				npc.npc.onMaster = (npc.master == UserManager.current.ID);
			}
		}
		return true;
	}
	/// <summary>
	/// Loops once a second for the component's lifetime: chooses which locally owned NPCs start
	/// moving, flushes queued NPC paths, then makes the same choice for locally owned animals.
	/// </summary>
	IEnumerator RandomNewPostion()
	{
		while (true)
		{
			yield return new WaitForSeconds(1.0f);
			//產生NPC移動
			if (npcDictionary.Count > 0)
			{
				System.Random rand = new System.Random();
				List<int> keysCopy = new List<int>(npcDictionary.Keys);
				List<NpcMoveInformationClass> maslist = new List<NpcMoveInformationClass>();
				int maxMoveCount = 0;
				for (int i = 0; i < keysCopy.Count; i++)
				{
					// An owned NPC counts as moving while its moveTotalTime is above zero;
					// otherwise it becomes a candidate only once its idleTime has run down to
					// zero.
					NpcMoveInformationClass monster = npcDictionary[keysCopy[i]];
					if (monster.master == UserManager.current.ID)
					{
						if (monster.npc.moveTotalTime <= 0)
						{
							if (monster.npc.idleTime <= 0)
							{
								maslist.Add(monster);
							}
						}
						else
						{
							maxMoveCount++;
						}
					}
				}
				// Free slots equal maxMoveAnimalCount minus the moving count. With 10, 7 moving
				// and 5 candidates, 3 slots remain; at most 5 random draws are made and repeats
				// are ignored, so 1 to 3 candidates get Move and the rest Idle.
				if (maxMoveCount < maxMoveAnimalCount && maslist.Count > (maxMoveAnimalCount - maxMoveCount))
				{
					List<int> list = new List<int>();
					for (int i = 0; i < maslist.Count; i++)
					{
						if (list.Count >= (maxMoveAnimalCount - maxMoveCount))
						{
							break;
						}
						int num = rand.Next(0, maslist.Count);
						if (!list.Contains(num))
						{
							list.Add(num);
						}
					}
					for (int i = 0; i < maslist.Count; i++)
					{
						if (list.Contains(i))
						{
							maslist[i].npc.SetNpcMove(NpcRoleBehavior.Move);
						}
						else
						{
							maslist[i].npc.SetNpcMove(NpcRoleBehavior.Idle);
						}
					}
				}
				else if (maxMoveCount < maxMoveAnimalCount && maslist.Count <= (maxMoveAnimalCount - maxMoveCount))
				{
					// When the candidates fit in the free slots, each flips a fair coin between
					// Move and Idle; once the cap is reached nobody is changed.
					for (int i = 0; i < maslist.Count; i++)
					{
						if (rand.Next(0, 100) < 50)
						{
							maslist[i].npc.SetNpcMove(NpcRoleBehavior.Move);
						}
						else
						{
							maslist[i].npc.SetNpcMove(NpcRoleBehavior.Idle);
						}
					}
				}
			}
			// NPC batches gathered since the last tick go out as one message; the list is copied
			// before Clear so the message keeps its data.
			if (sendPath.Count > 0)
			{
				AnimalMoveProtocol.AnimalMoveListData animalMoveList = new AnimalMoveProtocol.AnimalMoveListData();
				animalMoveList.list = new List<AnimalMoveProtocol.AnimalMoveData>(sendPath);
				SocketManager.Instance.SendNetworkMessage<AnimalMoveProtocol.AnimalMoveListData>(animalMoveList, WcAnimalPos.animalMoving, instance.ChangePostion);
				sendPath.Clear();
			}
			//產生動物移動
			List<int> keysCopy2 = new List<int>(animalDictionary.Keys);
			// With no animals the loop waits for the next tick; the braced block below is a plain
			// scope reached only when animals exist.
			if (keysCopy2.Count == 0)
				continue;
			{
				List<AnimalMoveInformationClass> masList = new List<AnimalMoveInformationClass>();
				int maxMoveCount = 0;
				for (int i = 0; i < keysCopy2.Count; i++)
				{
					AnimalMoveInformationClass animal = animalDictionary[keysCopy2[i]];
					// An owned animal counts as moving whenever its behaviorState is not Idle; an
					// idle one becomes a candidate once idleTime, lowered by one per tick, reaches
					// zero, so a rest of 3 keeps it out for three ticks.
					if (animal.master == UserManager.current.ID)
					{
						if (animal.animal.behaviorState == NpcRoleBehavior.Idle)
						{
							if (animal.idleTime <= 0)
							{
								masList.Add(animal);
							}
							else
							{
								animal.idleTime--;
							}
						}
						else
						{
							maxMoveCount++;
						}
					}
				}
				List<int> list = new List<int>();
				System.Random rand = new System.Random();
				// Uses the same slot selection as for NPCs. A chosen animal walks to a point up to
				// 10 units away on x and z (Next(-10, 11) yields -10 to 10) at its current height,
				// and each one left out rests 3 or 4 ticks.
				if (maxMoveCount < maxMoveAnimalCount && masList.Count > (maxMoveAnimalCount - maxMoveCount))
				{
					for (int i = 0; i < masList.Count; i++)
					{
						if (list.Count >= (maxMoveAnimalCount - maxMoveCount))
						{
							break;
						}
						int num = rand.Next(0, masList.Count);
						if (!list.Contains(num))
						{
							list.Add(num);
						}
					}
					for (int i = 0; i < masList.Count; i++)
					{
						if (list.Contains(i))
						{
							Vector3 originalPos = masList[i].animal.transform.position;
							float x = originalPos.x + rand.Next(-10, 11);
							float z = originalPos.z + rand.Next(-10, 11);
							Vector3 moveVec = new Vector3(x, originalPos.y, z);
							masList[i].newPos = moveVec;
							masList[i].animal.SetAnimalMove(moveVec);
						}
						else
						{
							masList[i].idleTime = rand.Next(3, 5);
						}
					}
				}
				else if (maxMoveCount < maxMoveAnimalCount)
				{
					// When all candidates fit, each has a one-in-three chance to move; the others
					// rest 3 or 4 ticks.
					for (int i = 0; i < masList.Count; i++)
					{
						if (rand.Next(0, 3) == 0)
						{
							Vector3 originalPos = masList[i].animal.transform.position;
							float x = originalPos.x + rand.Next(-10, 11);
							float z = originalPos.z + rand.Next(-10, 11);
							Vector3 moveVec = new Vector3(x, originalPos.y, z);
							masList[i].newPos = moveVec;
							masList[i].animal.SetAnimalMove(moveVec);
						}
						else
						{
							masList[i].idleTime = rand.Next(3, 5);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Appends each batch to the queue of the entity with that id for Update to replay. An unknown
	/// id becomes a spawn request placed at the batch's last sample, so its pos_list needs at least
	/// one entry. These requests are created together through CreatAnimal, which also reports them
	/// to the server.
	/// </summary>
	public bool ChangePostion(MsgObject txt)
	{
		AnimalMoveProtocol.AnimalMoveListData movelist = txt.ReadObject<AnimalMoveProtocol.AnimalMoveListData>(true);
		if (movelist != null)
		{
			List<AnimalMoveProtocol.AnimalModel> missingAnimal = new List<AnimalMoveProtocol.AnimalModel>();
			for (int i = 0; i < movelist.list.Count; i++)
			{
				int animalId = movelist.list[i].model_id;
				if (animalDictionary.ContainsKey(animalId))
				{
					animalDictionary[movelist.list[i].model_id].posList.AddRange(movelist.list[i].pos_list);
				}
				else if (npcDictionary.ContainsKey(animalId))
				{
					npcDictionary[animalId].posList.AddRange(movelist.list[i].pos_list);
				}
				else
				{
					AnimalMoveProtocol.AnimalModel animal = new AnimalMoveProtocol.AnimalModel();
					animal.model_id = movelist.list[i].model_id;
					animal.model_name = movelist.list[i].model_name;
					animal.pos = movelist.list[i].pos_list[movelist.list[i].pos_list.Count - 1];
					missingAnimal.Add(animal);
				}
			}
			if (missingAnimal.Count > 0)
			{
				CreatAnimal(missingAnimal.ToArray());
			}
		}
		return true;
	}
}
