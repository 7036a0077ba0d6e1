/*
 * Manages what a player character holds or rides: a hand prop, a vehicle, a seed item id, a
 * parachute and a drink. SetUseProp is the main entry point. A zero id or an empty item clears
 * everything through RemoveProp, a vehicle item goes through SetVehicle, which checks for space
 * and then loads the model asynchronously, a seed only records its id, and any other item goes to
 * SetHandProp. The shared state is the vehicle transform, the parachute object and
 * player.Attribute.props_item, which the successful paths set to the current item id. Drink swaps
 * in a food and remembers the previous item id, and DrinkOver applies the buff and restores that
 * item unless it was a vehicle.
 */
using UnityEngine;
using WelvoNor;
using MelvaVo;
using CalteNex;
using FenreLin.Language;
using SocktProtocol;

public class PlayerProps : MonoBehaviour
{
	/// <summary>
	/// Fetched from the same GameObject in OnEnable and cleared in OnDestroy.
	/// </summary>
	ZenretecPlayer player;
	/// <summary>
	/// Root of the loaded vehicle model, parented under this object; a non-null value is what makes
	/// OnVehicle true.
	/// </summary>
	Transform vehicle;
	Food food;
	/// <summary>
	/// Server result stored by Drink and handed to the buff manager once, in DrinkOver.
	/// </summary>
	SocktProtocol.WcItemProcess.ReceiveUseItem useResult;
	/// <summary>
	/// props_item captured by SetCurrentFood before props are cleared, so DrinkOver can give back
	/// the item held before drinking.
	/// </summary>
	int prePorpId;

	bool isInInstance;
	public bool InInstance
	{
		get { return isInInstance; }
		set { isInInstance = value; }
	}

	/// <summary>
	/// SetVehicle refuses while this is true; OnDisable sets it and OnEnable clears it.
	/// </summary>
	public bool forbiddenGetOnVehicle = false;

	GameObject userParachute;

	public bool OnVehicle
	{
		get { return vehicle != null; }
	}
	public Transform Vehicle
	{
		get { return vehicle; }
	}

	public bool HoldProp
	{
		get { return player != null && player.UseProp != null && player.UseProp.currentUseProp != null; }
	}

	/// <summary>
	/// Assigning null disposes the current food with false; assigning a new food only replaces the
	/// reference.
	/// </summary>
	public Food CurrentFood
	{
		set
		{
			if (food != null && value == null)
				food.Dispose(false);

			food = value;
		}
	}
	void OnEnable()
	{
		player = GetComponent<ZenretecPlayer>();
		CurrentFood = null;
		forbiddenGetOnVehicle = false;
		// update is true here, so the controller and animation fall back to the "No" vehicle
		// config when it exists.
		RemoveProp(true);
	}
	void OnDisable()
	{
		forbiddenGetOnVehicle = true;
		// Passing false removes the vehicle without reapplying the on-foot config to the
		// controller.
		RemoveProp(false);
	}

	/// <summary>
	/// Clears the hand prop, the vehicle and the recorded item id, then cancels vehicle behaviour;
	/// update is forwarded to RemoveVehicle.
	/// </summary>
	void RemoveProp(bool update)
	{
		RemoveHandProp();
		RemoveVehicle(update);
		if (player.Attribute != null)
			player.Attribute.props_item = 0;

		if(player.Behavior != null)
			player.Behavior.SetCancelVehicle();
	}

	void OnDestroy()
	{
		food = null;
		player = null;
		vehicle = null;
		useResult = null;
		userParachute = null;
	}

	/// <summary>
	/// Reports false only when there is no player or UseProp; otherwise it unloads the prop, zeroes
	/// props_item and reports true.
	/// </summary>
	void RemoveHandProp(System.Action<bool> callback = null)
	{
		if (player == null || player.UseProp == null)
		{
			if (callback != null)
				callback.Invoke(false);
		}
		else
		{
			player.UseProp.Unload(true);
			if (player.Attribute != null)
				player.Attribute.props_item = 0;

			if (callback != null)
				callback.Invoke(true);

		}
	}

	public void RemoveVehicle(bool update)
	{
		// Unregisters LOD slots 0 and 1, plus slot 2 outside BattleRoyale, before the model is
		// destroyed.
		if (vehicle != null)
		{
			if (player != null && player.UseProp != null)
			{
				player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, vehicle, false, 0);
				player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, vehicle, false, 1);
				if (ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.BattleRoyale)
					player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, vehicle, false, 2);
			}

			Destroy(vehicle.gameObject);

			if (player != null)
			{
				if (player.Attribute != null)
				{
					if (player.Attribute.id == UserManager.current.ID)
					{
						EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.move);
					}
				}
			}
		}
		// Cleared even when nothing was ridden, so OnVehicle is false afterwards.
		vehicle = null;
		// Applies the "No" vehicle config with an empty animation prefix, returning the controller
		// to on-foot settings.
		if (update && Configuration.vehicleConfig != null)
		{
			CalteNex.VehicleConfig _vehicle = null;
			if (Configuration.vehicleConfig.TryGetValue("No", out _vehicle))
			{
				player.UpdateController(_vehicle, false);
				player.Behavior.UpdateAnimation("", _vehicle.sounds, _vehicle.vfxs, default(ItemData));
			}
		}
	}
	/// <summary>
	/// Id 0 clears all props, passing OnVehicle so the on-foot config is only reapplied if the
	/// player was riding. Other ids resolve to item data with mySelf false and checkbox true.
	/// </summary>
	public void SetUseProp(int item_id, System.Action<bool> callback)
	{
		if (ItemManager.main == null)
		{
			if (callback != null)
				callback.Invoke(false);

			return;
		}

		if (item_id != 0)
		{
			SetUseProp(ItemManager.main.GetItemDataById(item_id.ToString()), false, true, callback);
		}
		else
		{
			RemoveProp(OnVehicle);
			if (callback != null)
				callback(true);
		}
	}
	public void SetUseProp(ItemData item, bool mySelf = false, bool checkbox = true, System.Action<bool> callback = null)
	{
		// An empty item clears props the same way an id of 0 does, and counts as success.
		if (item.IsNull)
		{
			RemoveProp(OnVehicle);
			if (callback != null)
				callback.Invoke(true);

			return;
		}

		// Any real item drops the current food, which disposes it.
		CurrentFood = null;
		if (item.GetItemType() == ItemType.Vehicle)
		{
			SetVehicle(item, mySelf,checkbox, (bool setVehicle) =>
			{
				if (setVehicle && mySelf)
					CameraHelper.OnVehicle = true;

				if (callback != null)
					callback.Invoke(setVehicle);

			});
		}
		else
		{
			// Switching to a non-vehicle item while riding dismounts first, reapplying the on-foot
			// config and resetting the camera flag for the local player.
			if (OnVehicle)
			{
				if (mySelf)
					CameraHelper.OnVehicle = false;

				RemoveVehicle(true);
			}

			// Seeds unload the hand prop and only record the item id; no model is attached.
			if (item.kind == ItemKind.Seed)
			{
				player.UseProp.Unload(true);

				if (player.Attribute != null)
				{
					player.Attribute.props_item = int.Parse(item.id);
					if (callback != null)
						callback(true);

					return;
				}
			}
			else
				SetHandProp(item, mySelf, callback);
		}
	}

	/// <summary>
	/// For the local player, held items are cleared through CharacterControl and the state is set
	/// to Idle before the parachute is attached, then to Parachute_1_Open. Other players only get
	/// the shadow and the model.
	/// </summary>
	public void SetUseParachute(bool mySelf)
	{
		if (mySelf)
			CharacterControl.Instance.SetUseProp(new ItemData(), null);
		if(CharacterManager.main != null)
			CharacterManager.main.DoZenretecShadow(player, mySelf);
		if (mySelf)
			player.Behavior.State = SynchronizationBehavior.BehaviourState.Idle;
		
        HoldParachute(mySelf);
		if(mySelf)
			player.Behavior.State = SynchronizationBehavior.BehaviourState.Parachute_1_Open;
	}

    /// <summary>
    /// Replaces any existing parachute with a new instance, and moves the state from Idle to
    /// Parachute_1_Open even if the resource fails to load.
    /// </summary>
    public void SetAIUseParachute()
    {
        player.Behavior.State = SynchronizationBehavior.BehaviourState.Idle;
		if(userParachute != null)
		{
			Animator anim = userParachute.GetComponent<Animator>();
			if(anim != null)
				anim.SetInteger("switch", 0);
			
			if (player.gameObject.activeInHierarchy)
				GameObject.Destroy(userParachute);
			userParachute = null; 
            Debug.Log("SomeOne UnHoldParachute-----"); 
		}
		
        player.isOnParachute = false;

		GameObject selectItem = ResourceManager.Load< GameObject>("Models/Vehicles/Parachute");
		if (selectItem != null)
		{
			userParachute = Instantiate(selectItem) as GameObject;
			userParachute.transform.SetParent (this.transform);
			userParachute.transform.name = "Parachute";
			userParachute.transform.localPosition = new Vector3 (0,0,0);
			userParachute.transform.localRotation = Quaternion.identity;
			userParachute.transform.localScale = Vector3.one;
            player.isOnParachute = true;
			Animator anim = userParachute.GetComponent<Animator>();
			if(anim != null)
				anim.SetInteger("switch", 1);
		}
			
        Debug.Log("AI HoldParachute-------"); 
        player.Behavior.State = SynchronizationBehavior.BehaviourState.Parachute_1_Open;    
    }

    public void HoldParachute(bool mySelf)
    {
        // Only the local player clears an existing parachute before a new one is created.
        if (mySelf)
			UnHoldParachute(true);

        GameObject selectItem = ResourceManager.Load< GameObject>("Models/Vehicles/Parachute");
        if (selectItem != null)
        {
            userParachute = Instantiate(selectItem) as GameObject;
            userParachute.transform.SetParent (this.transform);
            userParachute.transform.name = "Parachute";
            userParachute.transform.localPosition = new Vector3 (0,0,0);
            userParachute.transform.localRotation = Quaternion.identity;
            userParachute.transform.localScale = Vector3.one;
            player.isOnParachute = true;
			Animator anim = userParachute.GetComponent<Animator>();
			if(anim != null)
				anim.SetInteger("switch", 1);

			if(mySelf)
			{
				EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.parachute);
			}
        }
        Debug.Log("SomeOne HoldParachute-------"); 
    }

    /// <summary>
    /// The move-state event is raised only for the local player and only when a parachute existed.
    /// isOnParachute is cleared either way.
    /// </summary>
    public void UnHoldParachute(bool myself = false)
    {
        if(myself)
			CharacterControl.Instance.SetUseProp(new ItemData(), null);
		if(userParachute != null)
		{
			Animator anim = userParachute.GetComponent<Animator>();
			if(anim != null)
				anim.SetInteger("switch", 0);
			
			// The object is destroyed only while the player is active in the hierarchy, but the
			// reference is dropped regardless.
			if (player.gameObject.activeInHierarchy)
				GameObject.Destroy(userParachute);
			userParachute = null; 
			Debug.Log("SomeOne UnHoldParachute-----");
			
			if(myself)
			{
				EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.move);
			}
		}

        player.isOnParachute = false;
		// In the Zenretec3D module, the UI camera's parachute state is set to true after removal.
		if(ZenretecCreate.main != null && ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.Zenretec3D)
		{
			UICamera.Instance.SetParachuteState(true);
		}
    }

	/// <summary>
	/// Reparents the parachute to the player's parent so it stays where it landed instead of
	/// following the player. The reference is kept so that DestroyUserParachute can remove it
	/// later.
	/// </summary>
	public void OnParachuteLand()
	{
		if(userParachute != null)
		{
			userParachute.transform.SetParent (this.transform.parent);
			Animator anim = userParachute.GetComponent<Animator>();
			if(anim != null)
				anim.SetInteger("switch", 0);
		}
        
		player.isOnParachute = false;
		player.Behavior.State = SynchronizationBehavior.BehaviourState.Idle;
	}

	/// <summary>
	/// The move event fires only if a parachute existed, while the cooldown reset event always
	/// fires.
	/// </summary>
	public void DestroyUserParachute()
	{
		if(userParachute != null)
		{
			if (player.gameObject.activeInHierarchy)
				GameObject.Destroy(userParachute);
			userParachute = null;

			
			EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.move);
		}
		if(ZenretecCreate.main != null && ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.Zenretec3D)
		{
			UICamera.Instance.SetParachuteState(true);
		}

		EventDispatcher.Instance.DispatchEvent(CommonEventType.MAINUI_RESETBTN_CD, null);
	}

	public void SetHandProp(ItemData propData, bool mySelf, System.Action<bool> callback)
	{
		// An empty id means remove the hand prop and report through the same callback.
		if (string.IsNullOrEmpty(propData.id))
			RemoveHandProp(callback);
		else
		{
			if (player == null)
			{
				Debug.Log("PlayerProps.SetHandProp: player is null");
				if (callback != null)
					callback.Invoke(false);
				return;
			}

			if (player.UseProp == null)
			{
				if (player.Attribute != null)
					Debug.Log("PlayerProps.SetHandProp: player.UseProp is null, player id:" + player.Attribute.id + "___current module:" + ZenretecCreate.main.CurrentModule);
				else
					Debug.Log("PlayerProps.SetHandProp: player.UseProp is null, and player.Attribute is null!");
				if (callback != null)
					callback.Invoke(false);
				return;
			}
			// Loading may finish later, and props_item and the shadow are updated only when it
			// succeeds.
			player.UseProp.SetCurrentUseProp(propData, (bool istTrue) => 
			{ 
				if (istTrue)
				{
					if (player.Attribute != null)
						player.Attribute.props_item = int.Parse(propData.id);

					if(CharacterManager.main != null)
						CharacterManager.main.DoZenretecShadow(player, mySelf);
				}
				if (callback != null)
					callback.Invoke(istTrue);
			});
		}
	}
	void SetVehicle(ItemData item, bool mySelf, bool checkbox = true, System.Action<bool> callback = null)
	{
		// Fails immediately while vehicles are forbidden or the player is in water.
		if (forbiddenGetOnVehicle || player.isWater)
		{
			if (callback != null)
				callback(false);
			return;
		}

		// The config key joins kind and level, so kind X at level 2 gives "X_2", and level 0 gives
		// "X_0" even though the model is then named plain "X".
		string key = item.kind + "_" + item.level;
		if (Configuration.vehicleConfig != null && Configuration.vehicleConfig.ContainsKey(key))
		{
			var config = Configuration.vehicleConfig[key];

			// The space check runs only for the local player, outside the quest state, and when
			// checkbox is set.
			if (mySelf && !QuestReceiveProcess.questState && checkbox)
			{
				// The mask covers every layer except the player's own and "Trigger", so the
				// player's colliders and triggers never block mounting.
				int layer = (int)(~((1 << (this.gameObject.layer)) | (1 << LayerMask.NameToLayer("Trigger"))));
				float v = 1f;//上车检测宽高
				// The box sits on the player's position plus the config centre and is raised by
				// half the height. With height 2 and radius 0.5 it spans 2 units up and 1 unit
				// across.
				if (Physics.CheckBox(transform.position + config.GetCenter + Vector3.up * config.height / 2 * v, new Vector3(config.radius, config.height / 2, config.radius) * v, Quaternion.identity, layer)) //up=height/2
				{
					PopupEx.ShowTips(this, LanguangeEx.Lang(this, "NOT_ENOUGH_SPACE"), StringType.warning);
					PlaySound.Play2DSound(SoundURLConfig.Instance.WARNING);
					EventDispatcher.Instance.DispatchEvent(CommonEventType.NOT_ENOUGH_SPACE, null);
					if (callback != null)
						callback(false);
					return;
				}
			}

			RemoveHandProp();
			PropFactory.AsynLoadPropResources(item, (GameObject obj) =>
			{

				if (obj != null)
				{

					// Any previous vehicle is removed without reapplying the on-foot config,
					// because the new config is applied below.
					RemoveVehicle(false);
					vehicle = obj.transform;
					if (item.level > 0)
						vehicle.name = item.kind.ToString() + "_" + item.level.ToString();
					else
						vehicle.name = item.kind.ToString();

					// Raises the player by 1 unit before the vehicle is parented and positioned.
					transform.position += Vector3.up;

					vehicle.SetParent(transform);

					vehicle.gameObject.layer = transform.gameObject.layer;

					vehicle.localPosition = config.GetPosition();
					vehicle.localEulerAngles = config.GetAngels();

					// Iterating a Transform visits only its direct children, so deeper nodes keep
					// their layer.
					foreach (Transform trans in vehicle)
					{
						if (trans != null)
							trans.gameObject.layer = transform.gameObject.layer;
					}

					if (player.Controller != null)
						RemoveCollider(vehicle);

					// BattleRoyale registers the root model in slots 0 and 1. Otherwise the root
					// goes in slot 0, and the LOD2 and LOD1 models, when found, go in slots 1 and
					// 2, which RemoveVehicle later unregisters.
					if (player != null && player.UseProp != null && ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.BattleRoyale)
					{
						player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, vehicle, true, 0);
						player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, vehicle, true, 1);
					}
					else if (item.GetItemType() == ItemType.Vehicle)
					{
						if (player.UseProp != null)
						{
							player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, vehicle, true, 0);

							Transform t = PropFactory.LoadVehicleLODProp(vehicle, item, "LOD2");
							if (t != null)
								player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, t, true, 1);

							t = PropFactory.LoadVehicleLODProp(vehicle, item, "LOD1");
							if (t != null)
								player.UseProp.AddByRemoveLODGroup(ObjectUseProp.LODGroupType.BR_Vehicle, t, true, 2);
						}

						if (player != null)
						{
							if (player.Attribute != null)
							{
								if (player.Attribute.id == UserManager.current.ID)
								{
									EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.driving);
								}
							}
						}
					}
					// Applies the vehicle config with true; animation names get the key plus "_"
					// as a prefix.
					player.UpdateController(config, true);
					player.Behavior.UpdateAnimation(key + "_", config.sounds, config.vfxs, item);
					if (player.Attribute != null)
						player.Attribute.props_item = int.Parse(item.id);

					if (CharacterManager.main != null)
						CharacterManager.main.DoZenretecShadow(player, mySelf);

					if (callback != null)
						callback.Invoke(true);
				}

			});

		}
		else if (callback != null)
			callback.Invoke(false);

		return;
	}
	/// <summary>
	/// Recursively destroys the MeshCollider on this node and every descendant.
	/// </summary>
	void RemoveCollider(Transform obj)
	{
		MeshCollider meshCollider = obj.GetComponent<MeshCollider>();
		if (meshCollider != null)
		{
			Destroy(meshCollider);
		}
		foreach (Transform trans in obj)
		{
			if (trans != obj)
				RemoveCollider(trans);
		}
	}

	public void MustGetOffVehicle()
	{
		// Requires a mounted vehicle, because the tip text is formatted with its name.
		string text = string.Format(LanguageManager.Instance.GetLanguageValue(PanelEnum.TipText, "MUST_GET_OFF"), vehicle.name);
		PopupEx.ShowTips(this, text, StringType.warning);
		PlaySound.Play2DSound(SoundURLConfig.Instance.WARNING);
	}

	/// <summary>
	/// False when the component is disabled or the controller is moving; true when there is no
	/// controller.
	/// </summary>
	public bool CanDrink
	{
		get
		{
			if (!this.enabled)
				return false;
			return !(player.Controller != null && player.Controller.InMovement(false));
		}
	}

	public void SetCurrentFood(FoodsType type, FoodData data = null)
	{
		food = FoodFactory.GetFood(type, data, player);
		// Must run before SetUseProp(0) below, which zeroes props_item.
		if(player.Attribute != null)
			prePorpId = player.Attribute.props_item;
		else
			Debug.Log("PlayerProps.SetCurrentFood: player Attribute is null!");
		// The int overload with 0 does not touch the food, so the new food survives the clearing.
		player.Props.SetUseProp(0, null);
		food.transform.parent = player.Body.prop;
		food.transform.localPosition = food.localPosition;
		food.transform.localEulerAngles = food.localAngles;
		food.transform.localScale = food.loacalScale;
	}

	public void Drink(SocktProtocol.WcItemProcess.ReceiveUseItem result)
	{
		useResult = result;
		// The food data comes from the JSON in result.code.data; the type is always Cola.
		var data = Json.DeserializeJson<FoodData>(result.code.data);
		var type = FoodsType.Cola;
		SetCurrentFood(type, data);

		player.Behavior.State = SynchronizationBehavior.BehaviourState.Drink;
		EffectManager.main.AddEffect("Effect/Effect/zenretec/Zenretec_Body_Drink", player.Body.Body2, Vector3.zero, 50, null);
		
		// Registers a synchronisation parameter that reports the food type as a one-element float
		// array.
		GetComponent<StatusCapture>().SetAddData(SynchronizationBehavior.SpecialEvent.ParameterBehaviour, (GameObject obj, object[] parameters) =>
		{
			return new float[]{(int)type};

		});
	}

	public void StopDrinkEffect()
	{
		EffectManager.main.RemoveEffect("Effect/Effect/zenretec/Zenretec_Body_Drink");
	}

	public void DrinkOver()
	{
		if (useResult != null)
		{
			// The stored result is applied once and then cleared, so a second DrinkOver adds no
			// buff.
			ZenretecBufferManager.Instance.AddUserBuffer(useResult);
		}
		
		useResult = null;
		StopDrinkEffect();
		player.Behavior.State = SynchronizationBehavior.BehaviourState.Idle;
		var item = ItemManager.main.GetItemDataById(prePorpId.ToString());
		// Restores the pre-drink item unless it was a vehicle; SetUseProp also sets CurrentFood to
		// null, which disposes the drink.
		if (!string.IsNullOrEmpty(item.id) && item.GetItemType() != ItemType.Vehicle)
			player.Props.SetUseProp(item);
	}
}
