/*
 * Shows the "use vehicle" prompt when the local player walks into a vehicle's trigger sphere and
 * hides it on leaving, passing the vehicle and its item data to BattleRoyalGameUI. While the local
 * player already rides a vehicle, both events are ignored. At Start it looks up its item by
 * Vehicle_Id and recolors the model.
 */
using UnityEngine;
using SocktProtocol.BattleRoyale;
using MelvaVo;
using CalteNex;

public class BRVehicleTrigger : MonoBehaviour
{
    public string Vehicle_Id;

    private ItemData IData;

    private bool IsTriggered = false;

    void Awake()
    {
        // Removing any Rigidbody keeps physics from moving the parked model.
        Rigidbody rig = GetComponent<Rigidbody>();
        if (rig != null)
        {
            Destroy(rig);
        }
    }

    void OnDestroy()
    {

    }

    void Start()
    {
        IsTriggered = false;
        IData = ItemManager.main.GetItemDataById(Vehicle_Id);
        // Vehicle-type items are tinted; other items are retextured unless their color is Gray.
        if (!IData.IsNull && IData.GetItemType() == ItemType.Vehicle)
            PropFactory.ChangeTextureColor(transform, IData.kind, IData.color, IData.level);
        else if (IData.color != ItemColor.Gray)
            PropFactory.ChangeTexture(gameObject, IData.kind, IData.color, IData.level);
    }

    public void OnTriggerEnter(Collider player)
    {
        Debug.Log("OnTriggerEnter!!!!");
        // Ignore the event while the local player is riding.
        if (SingletonBehaviour<BRPlayerManager>.hasInstance && SingletonBehaviour<BRPlayerManager>.Instance.myZenretec && SingletonBehaviour<BRPlayerManager>.Instance.myZenretec.Props && SingletonBehaviour<BRPlayerManager>.Instance.myZenretec.Props.OnVehicle)
            return;
        if (SingletonBehaviour<CharacterControl>.Instance.IsMyself(player.transform))
        {
            if (!IData.IsNull)
            {
                BattleRoyalGameUI.main.SetVehicleData(transform, IData);
                BattleRoyalGameUI.main.ShowUseVehicle(true, false);
                // Remembers that this trigger opened the prompt, so only its own exit closes it.
                IsTriggered = true;
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        Debug.Log("OnTriggerExit!!!!");
        if (SingletonBehaviour<BRPlayerManager>.hasInstance && SingletonBehaviour<BRPlayerManager>.Instance.myZenretec && SingletonBehaviour<BRPlayerManager>.Instance.myZenretec.Props && SingletonBehaviour<BRPlayerManager>.Instance.myZenretec.Props.OnVehicle)
            return;
        if (IsTriggered && SingletonBehaviour<CharacterControl>.Instance.IsMyself(other.transform))
        {
            BattleRoyalGameUI.main.ShowUseVehicle(false, false);
            IsTriggered = false;
        }
    }
}
