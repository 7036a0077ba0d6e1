using MelvaVo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle royale match's screen: the ride prompt of the vehicle the player stands at (its
/// button rides it, or, while riding, gets off it and tells the room where the vehicle was left)
/// and the default fruits' hint.
/// </summary>
public class BattleRoyalGameUI : MonoBehaviour
{
    public static BattleRoyalGameUI main;

    public Button useVehicleButton;
    public Text useVehicleText;

    /// <summary>Whether the default fruits show in the prop slot (until a prop is used).</summary>
    public bool defaultFruitsShown = true;

    private Transform vehicleModel;
    private ItemData vehicleItem;
    private bool leaveMode;

    void Awake()
    {
        main = this;
        if (useVehicleButton != null)
        {
            useVehicleButton.onClick.AddListener(OnClickUseVehicle);
        }
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>The vehicle the prompt is for: its model and its item.</summary>
    public void SetVehicleData(Transform vehicle, ItemData item)
    {
        vehicleModel = vehicle;
        vehicleItem = item;
    }

    /// <summary>Shows or hides the prompt: to ride the vehicle, or (leave) to get off it.</summary>
    public void ShowUseVehicle(bool show, bool leave)
    {
        leaveMode = leave;
        if (useVehicleText != null)
        {
            useVehicleText.text = LanguageManager.Instance.GetLanguageValue("BattleRoyalGameUI", leave ? "LeaveVehicle" : "UseVehicle");
        }
        if (useVehicleButton != null)
        {
            useVehicleButton.gameObject.SetActive(show);
        }
    }

    private void OnClickUseVehicle()
    {
        if (leaveMode)
        {
            OnLeaveVehicle();
            return;
        }
        if (vehicleItem.IsNull || !CharacterControl.hasInstance)
        {
            return;
        }
        Transform model = vehicleModel;
        CharacterControl.Instance.SetUseProp(vehicleItem, (bool ok) =>
        {
            if (ok)
            {
                if (model != null)
                {
                    model.gameObject.SetActive(false);
                }
                ShowUseVehicle(true, true);
            }
        });
    }

    /// <summary>Takes the local player off the vehicle; the room hears where the vehicle was left.</summary>
    public void OnLeaveVehicle()
    {
        ShowUseVehicle(false, false);
        ZenretecPlayer me = BRPlayerManager.Instance.myZenretec;
        if (me == null || me.Props == null || !me.Props.OnVehicle)
        {
            return;
        }
        me.Props.RemoveVehicle(true);
        if (!vehicleItem.IsNull && BRVehicleManager.Instance != null)
        {
            BRVehicleManager.Instance.UploadVehiclePos(vehicleItem.id, me.transform.position);
        }
    }

    /// <summary>Shows or hides the default fruits' hint.</summary>
    public void SetDefalutFruits(bool show)
    {
        defaultFruitsShown = show;
    }
}
