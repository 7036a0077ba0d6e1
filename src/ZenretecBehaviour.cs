/*
 * Drives a player character's behaviour state: sound, vehicle particle effects and animation.
 * Assigning State is the main path: it picks the looping sound, swaps the camp-map effects, maps
 * the generic state to a vehicle-specific one in GetAnimaState, and plays it on every active
 * Animator under the mounted vehicle. UpdateAnimation(string, ...) runs when the mounted item
 * changes. It stores the item in newStateItem, which isVehicle and the animation mapping read,
 * reapplies the pose, and replaces the sound paths and the four effect lists. OnEnable defers
 * initialisation by 0.3 seconds, and until then item changes wait 1 second before their animation
 * is applied.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;
using CharacterSpace;
using System.Collections.Generic;
using MelvaVo;
using FenreLin.VillageBattle;
using BehaviourState = SynchronizationBehavior.BehaviourState;

/// <summary>
/// Base component. SetPlayCustomAnimation and SetAnimaInteger are empty hooks here, called with the
/// mapped state after each animation change so that subclasses can add their own playback.
/// </summary>
public class ZenretecBehaviour : MonoBehaviour
{
    public ZenretecPlayer player;
    public AudioSource audioSource;
    /// <summary>
    /// Empty means the state has no looping sound. SetSoundPaths fills it as
    /// "sounds/&lt;name&gt;.mp3", and the State setter reads it on the next Run or Idle transition.
    /// </summary>
    protected string RunSoundPath = "";
    protected string IdleSoundPath = "";
    /// <summary>
    /// Used only when it holds exactly four lists. Index 0 plays on Idle, 1 on Jump, 2 on Run and 3
    /// holds the light effects. Each entry is a "path|delay|life" string parsed by CreateVFXData.
    /// </summary>
    List<List<string>> vfxsList = new List<List<string>>();
    /// <summary>
    /// Receives every effect created through EffectManager.AddEffect in PlayVFX, so that
    /// RemoveVehicleEffects can destroy them when the state or the mount changes.
    /// </summary>
    List<Effect> VehicleVFXList = new List<Effect>();
    /// <summary>
    /// While true, the State setter ignores every assignment, so only SetAnimation can leave the
    /// slide.
    /// </summary>
    bool isSlide;
    public bool IsSlide { get { return isSlide; } }
    /// <summary>
    /// Set to SitDown by the on-foot branch of SetAnimaState. UpdateAnimation then skips
    /// SetCancelVehicle once on dismount and resets this to No.
    /// </summary>
    protected BehaviourState SitDownState = BehaviourState.No;
    protected string animaName = "state";
    public BehaviourState newState = BehaviourState.Idle;
    /// <summary>
    /// Last mapped state played through the vehicle path. PlayerOldState is the last one played on
    /// foot. The on-foot branch of SetAnimaState syncs both.
    /// </summary>
    protected BehaviourState PropOldState = BehaviourState.Idle;
    protected BehaviourState PlayerOldState = BehaviourState.Idle;
    /// <summary>
    /// True while light effects (vfxsList[3]) are playing. It stops LightVFXControl from starting a
    /// second copy, and DelayToTurnOffLight clears it.
    /// </summary>
    bool IsHaveVFXLight = false;
    /// <summary>
    /// One parsed effect entry: a path under "Effect/Effect/Props/", a start delay in seconds and a
    /// lifetime passed to EffectManager.
    /// </summary>
    class VFXData
    {
        public string path;
        public float delay;
        public float life;
    }

    /// <summary>
    /// Mounted means the stored item has a non-empty id. Its kind then selects the animation
    /// family.
    /// </summary>
    protected bool isVehicle { get { return !String.IsNullOrEmpty(newStateItem.id); } }

    public virtual BehaviourState State
    {
        get { return newState; }
        // Does nothing when the value is unchanged, during a CTF cast or while sliding. newState
        // is written only after SetAnimaState, so anything that reads State during that call still
        // sees the previous state.
        set
        {
            if (newState != value && !isCTFCast && !isSlide)
            {
                // Leaving Drink drops the held food before the new state takes effect.
                if (newState == BehaviourState.Drink && player.Props != null)
                {
                    player.Props.CurrentFood = null;
                }
                if (value == BehaviourState.Jump)
                {
                    PlaySound.Play3DSound(SoundURLConfig.Instance.JUMP, audioSource, false);
                    // On camp maps with a four-list effect config, the current vehicle effects are
                    // removed after a short delay. The jump effects (index 1) are played with
                    // removeByState false, and the lights are kept on without a shut-off timer.
                    if (RoomManager.main != null && RoomManager.main.TYPE == CustomData.Map.MapType.Camp && vfxsList != null && vfxsList.Count == 4)
                    {
                        // GetRange(0, Count) copies the list, so the effects played on the next
                        // line are not part of the set scheduled for removal.
                        RemoveVehicleEffects(VehicleVFXList.GetRange(0, VehicleVFXList.Count), 0.5f);
                        PlayVfxByPaths(vfxsList[1], false);
                        LightVFXControl(vfxsList[3], false);
                    }
                }
                else if (value == BehaviourState.Run)
                {
                    // With no run sound configured, any looping sound left from the previous state
                    // is stopped, so an idle loop doesn't carry on into running.
                    if (RunSoundPath != "")
                    {
                        PlaySound.Play3DSound(RunSoundPath, audioSource, true);//要声音重复开启
                    }
                    else if (GetComponent<AudioSource>().loop)
                    {
                        audioSource.Stop();
                    }
                    if (RoomManager.main != null && RoomManager.main.TYPE == CustomData.Map.MapType.Camp && vfxsList != null && vfxsList.Count == 4)
                    {
                        RemoveVehicleEffects(VehicleVFXList.GetRange(0, VehicleVFXList.Count), 0.5f);
                        // Run effects (index 2) use the default removeByState of true.
                        PlayVfxByPaths(vfxsList[2]);
                        LightVFXControl(vfxsList[3], false);
                    }
                }
                else if (value == BehaviourState.Idle)
                {
                    if (IdleSoundPath != "")
                    {
                        PlaySound.Play3DSound(IdleSoundPath, audioSource, true);//要声音重复开启
                    }
                    else if (GetComponent<AudioSource>().loop)
                    {
                        audioSource.Stop();
                    }
                    if (RoomManager.main != null && RoomManager.main.TYPE == CustomData.Map.MapType.Camp && vfxsList != null && vfxsList.Count == 4)
                    {
                        RemoveVehicleEffects(VehicleVFXList.GetRange(0, VehicleVFXList.Count), 0.5f);
                        // Idle effects (index 0) are tied to the state. The lights get
                        // isDelayRemove true, so DelayToTurnOffLight switches them off after 10
                        // seconds.
                        PlayVfxByPaths(vfxsList[0], true);
                        LightVFXControl(vfxsList[3], true);
                    }
                }
                else
                {
                    //这是因为要不随机表情，也就没有空闲和移动。但之前的声音还在播放……
                    //需要停止，但行为状态停止后还有预备动画所以零时这样处理
                    if (GetComponent<AudioSource>().loop)
                    {
                        audioSource.Stop();
                    }
                }

                // Maps the value to its vehicle variant when mounted and plays it. newState itself
                // keeps the generic value.
                SetAnimaState(value);

                newState = value;

                // The bag effect shows only while jumping and is hidden by any other state change.
                if (player != null && player.Body != null)
                {
                    player.Body.isShowBagEffect(value == BehaviourState.Jump);
                }
            }
        }
    }
    /// <summary>
    /// Releases references and empties VehicleVFXList. Clearing only drops the entries, and no
    /// effect object is destroyed here.
    /// </summary>
    protected virtual void OnDestroy()
    {
        _anima = null;
        player = null;
        audioSource = null;

        if (VehicleVFXList != null)
            VehicleVFXList.Clear();
    }
    /// <summary>
    /// Maps the generic Idle, Run and Jump to the mounted kind's variant, for example Run on a Bike
    /// gives BikeRun. On foot, kind is All and no branch matches, so the state comes back
    /// unchanged, as do all other states. SitDown while mounted gives No.
    /// </summary>
    protected BehaviourState GetAnimaState(BehaviourState state)
    {
        if (state == BehaviourState.SitDown && isVehicle)
            return BehaviourState.No;
        // ItemKind.All stands for "not mounted" throughout this class.
        ItemKind kind = isVehicle ? newStateItem.kind : ItemKind.All;
        switch (state)
        {
            case BehaviourState.Idle:
                #region Vehicle
                if (kind == ItemKind.Bike)
                {
                    state = BehaviourState.BikeIdle;
                }
                else if (kind == ItemKind.Buggy)
                {
                    state = BehaviourState.BuggyIdle;
                }
                else if (kind == ItemKind.SoloWheel)
                {
                    state = BehaviourState.SoloWheelIdle;
                }
                else if (kind == ItemKind.TwoWheels)
                {
                    state = BehaviourState.TwoWheelsIdle;
                }
                else if (kind == ItemKind.Scooter)
                {
                    state = BehaviourState.ScooterIdle;
                }
                else if (kind == ItemKind.Unicycle)
                {
                    state = BehaviourState.UnicycleIdle;
                }
                else if (kind == ItemKind.Skateboard)
                {
                    state = BehaviourState.SkateboardIdle;
                }
                else if (kind == ItemKind.Cylinder)
                {
                    state = BehaviourState.CylinderIdle;
                }
                else if (kind == ItemKind.AWD)
                {
                    state = BehaviourState.AWDIdle;
                }
                else if (kind == ItemKind.SmallCar)
                {
                    state = BehaviourState.SmallCarIdle;
                }
                else if (kind == ItemKind.PogoStick)
                {
                    state = BehaviourState.PogoStickIdle;
                }
                else if(kind == ItemKind.FidgetSpinner)
                {
                    state = BehaviourState.FidgetSpinnerIdle;
                }
                else if (kind == ItemKind.Gokart)
                {
                    // Go-karts pick their family by level: 2 and 3 map directly, and any other
                    // level, including 0, 1 or 4, falls to Gokart1.
                    switch (newStateItem.level)
                    {
                        case 2:
                            state = BehaviourState.Gokart2Idle;
                            break;
                        case 3:
                            state = BehaviourState.Gokart3Idle;
                            break;
                        default:
                            state = BehaviourState.Gokart1Idle;
                            break;
                    }
                }
                #endregion
                break;
            case BehaviourState.Run:
                #region Vehicle
                if (kind == ItemKind.Bike)
                {
                    state = BehaviourState.BikeRun;
                }
                else if (kind == ItemKind.Buggy)
                {
                    state = BehaviourState.BuggyRun;
                }
                else if (kind == ItemKind.SoloWheel)
                {
                    state = BehaviourState.SoloWheelRun;
                }
                else if (kind == ItemKind.TwoWheels)
                {
                    state = BehaviourState.TwoWheelsRun;
                }
                else if (kind == ItemKind.Scooter)
                {
                    state = BehaviourState.ScooterRun;
                }
                else if (kind == ItemKind.Unicycle)
                {
                    state = BehaviourState.UnicycleRun;
                }
                else if (kind == ItemKind.Skateboard)
                {
                    state = BehaviourState.SkateboardRun;
                }
                else if (kind == ItemKind.Cylinder)
                {
                    state = BehaviourState.CylinderRun;
                }
                else if (kind == ItemKind.AWD)
                {
                    state = BehaviourState.AWDRun;
                }
                else if (kind == ItemKind.SmallCar)
                {
                    state = BehaviourState.SmallCarRun;
                }
                else if (kind == ItemKind.PogoStick)
                {
                    state = BehaviourState.PogoStickRun;
                }
                else if (kind == ItemKind.FidgetSpinner)
                {
                    state = BehaviourState.FidgetSpinnerRun;
                }
                else if (kind == ItemKind.Gokart)
                {
                    // Same level rule as for Idle: level 3 gives Gokart3Run, and every level other
                    // than 2 or 3 gives Gokart1Run.
                    switch (newStateItem.level)
                    {
                        case 2:
                            state = BehaviourState.Gokart2Run;
                            break;
                        case 3:
                            state = BehaviourState.Gokart3Run;
                            break;
                        default:
                            state = BehaviourState.Gokart1Run;
                            break;
                    }
                }
                #endregion
                break;
            case BehaviourState.Jump:
                #region Vehicle
                if (kind == ItemKind.Bike)
                {
                    state = BehaviourState.BikeJump;
                }
                else if (kind == ItemKind.Buggy)
                {
                    state = BehaviourState.BuggyJump;
                }
                else if (kind == ItemKind.SoloWheel)
                {
                    state = BehaviourState.SoloWheelJump;
                }
                else if (kind == ItemKind.TwoWheels)
                {
                    state = BehaviourState.TwoWheelsJump;
                }
                else if (kind == ItemKind.Scooter)
                {
                    state = BehaviourState.ScooterJump;
                }
                else if (kind == ItemKind.Unicycle)
                {
                    state = BehaviourState.UnicycleJump;
                }
                else if (kind == ItemKind.Skateboard)
                {
                    state = BehaviourState.SkateboardJump;
                }
                else if (kind == ItemKind.Cylinder)
                {
                    state = BehaviourState.CylinderJump;
                }
                else if (kind == ItemKind.AWD)
                {
                    state = BehaviourState.AWDJump;
                }
                else if (kind == ItemKind.SmallCar)
                {
                    state = BehaviourState.SmallCarJump;
                }
                else if (kind == ItemKind.PogoStick)
                {
                    state = BehaviourState.PogoStickJump;
                }
                else if (kind == ItemKind.FidgetSpinner)
                {
                    state = BehaviourState.FidgetSpinnerJump;
                }
                else if (kind == ItemKind.Gokart)
                {
                    // Same level rule again for the jump variants.
                    switch (newStateItem.level)
                    {
                        case 2:
                            state = BehaviourState.Gokart2Jump;
                            break;
                        case 3:
                            state = BehaviourState.Gokart3Jump;
                            break;
                        default:
                            state = BehaviourState.Gokart1Jump;
                            break;
                    }
                }
                #endregion
                break;
        }
        return state;
    }
    /// <summary>
    /// Returns the state actually played. SitDown while mounted returns at once and plays nothing,
    /// not even the custom-animation hook.
    /// </summary>
    protected virtual BehaviourState SetAnimaState(BehaviourState state)
    {
        if (state == BehaviourState.SitDown && isVehicle)
            return state;
        state = GetAnimaState(state);

        // A mount whose kind is All takes the on-foot branch even though isVehicle is true.
        if (isVehicle && newStateItem.kind != ItemKind.All)
        {
            PlayerStateInt(PropOldState, state);
            PropOldState = state;
        }
        else
        {
            // When the two recorded states differ, the vehicle's last state is taken as the
            // starting state. Afterwards both are set equal, so the next on-foot call starts from
            // the same value.
            BehaviourState oldState = PlayerOldState != PropOldState ? PropOldState : PlayerOldState;
            PlayerStateInt(oldState, state);
            PlayerOldState = PropOldState = state;
            // Recording SitDown here is what lets UpdateAnimation keep the seated pose instead of
            // calling SetCancelVehicle on dismount.
            if (state == BehaviourState.SitDown)
            {
                SitDownState = state;
            }
            //显示无聊按钮
            if (player.Attribute != null && player.Attribute.id == UserManager.current.ID)
            {
                // For the local player only, the keyboard panel's animation button is shown
                // whenever a room exists that isn't BattleRoyale.
                ZenretecKeyBoard keyboard = UIManager.Instance.GetPlane<ZenretecKeyBoard>("Keyboard");
                if (keyboard != null)
                {
                    keyboard.ShowOrHideAnimation(RoomManager.main != null && !(RoomManager.main.TYPE == CustomData.Map.MapType.BattleRoyale));
                }
            }
        }
        SetPlayCustomAnimation(state);
        return state;
    }
    protected virtual void SetPlayCustomAnimation(BehaviourState state)
    { }
    protected virtual void SetAnimaInteger(BehaviourState _state)
    { }
    /// <summary>
    /// Plays endState only while mounted and once the body's animators are available. On foot,
    /// nothing is played here.
    /// </summary>
    protected void PlayerStateInt(BehaviourState startState, BehaviourState endState)
    {
        if (isVehicle)
        {
            if (anima != null)
            {
                PlayerAnima(endState);
            }
        }
    }
    /// <summary>
    /// Invoked by name 1 second after mounting a pogo stick. It sends PogoStickJump and then
    /// immediately the previous prop state to the vehicle animators.
    /// </summary>
    void PogoStickPlayerAnima()
    {
        PlayerStateInt(PropOldState, BehaviourState.PogoStickJump);
        PlayerStateInt(BehaviourState.PogoStickJump, PropOldState);
    }
    /// <summary>
    /// Calls the subclass integer hook first, then the vehicle's own animators.
    /// </summary>
    protected void PlayerAnima(BehaviourState _state)
    {
        SetAnimaInteger(_state);
        PlayerVehicleAnima(_state);
    }
    /// <summary>
    /// Plays the state by its enum name, for example "SkateboardJump", so every Animator under the
    /// vehicle needs a state with exactly that name. Without a vehicle or any Animator, it returns
    /// silently.
    /// </summary>
    protected void PlayerVehicleAnima(BehaviourState _state)
    {
        Animator[] vehicleAnimas = null;
        if (player.Props.Vehicle != null)
        {
            vehicleAnimas = player.Props.Vehicle.GetComponentsInChildren<Animator>();
        }
        if ( vehicleAnimas == null || vehicleAnimas.Length == 0)
        {
            return;
        }
        for (int i = 0, count = vehicleAnimas.Length; i < count; i++)
        {
            // activeSelf checks only the object's own flag, so an Animator under an inactive
            // parent is still told to play.
            if (vehicleAnimas [i] != null && vehicleAnimas [i].gameObject.activeSelf) {
				vehicleAnimas [i].Play (_state.ToString ());
            }
        }
    }
    /// <summary>
    /// Drinking while mounted counts as idle for the ride pose in UpdateAnimation, except on
    /// go-karts.
    /// </summary>
    bool isDrink
    {
        get
        {
            return isVehicle && State == BehaviourState.Drink;
        }
    }
    /// <summary>
    /// Recomputes the ride pose for the current mount from State: Idle, or drinking, gives Ride;
    /// Jump gives Jump; and any other state gives Run. For example, a Scooter with State Dig gives
    /// ScooterRun. With kind All, state stays No and the dismount branch below runs instead.
    /// </summary>
    protected virtual void UpdateAnimation()
    {
        BehaviourState state = BehaviourState.No;
        ItemKind kind = isVehicle ? newStateItem.kind : ItemKind.All;
        if (kind == ItemKind.Bike)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.BikeRide : State == BehaviourState.Jump ? BehaviourState.BikeJump : BehaviourState.BikeRun;
        }
        else if (kind == ItemKind.Buggy)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.BuggyRide : State == BehaviourState.Jump ? BehaviourState.BuggyJump : BehaviourState.BuggyRun;
        }
        else if (kind == ItemKind.SoloWheel)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.SoloWheelRide : State == BehaviourState.Jump ? BehaviourState.SoloWheelJump : BehaviourState.SoloWheelRun;
        }
        else if (kind == ItemKind.TwoWheels)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.TwoWheelsRide : State == BehaviourState.Jump ? BehaviourState.TwoWheelsJump : BehaviourState.TwoWheelsRun;
        }
        else if (kind == ItemKind.Scooter)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.ScooterRide : State == BehaviourState.Jump ? BehaviourState.ScooterJump : BehaviourState.ScooterRun;
        }
        else if (kind == ItemKind.Unicycle)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.UnicycleRide : State == BehaviourState.Jump ? BehaviourState.UnicycleJump : BehaviourState.UnicycleRun;
        }
        else if (kind == ItemKind.Skateboard)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.SkateboardRide : State == BehaviourState.Jump ? BehaviourState.SkateboardJump : BehaviourState.SkateboardRun;
        }

        else if (kind == ItemKind.Cylinder)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.CylinderRide : State == BehaviourState.Jump ? BehaviourState.CylinderJump : BehaviourState.CylinderRun;
        }
        else if (kind == ItemKind.AWD)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.AWDRide : State == BehaviourState.Jump ? BehaviourState.AWDJump : BehaviourState.AWDRun;
        }
        else if (kind == ItemKind.SmallCar)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.SmallCarRide : State == BehaviourState.Jump ? BehaviourState.SmallCarJump : BehaviourState.SmallCarRun;
        }
        else if (kind == ItemKind.FidgetSpinner)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.FidgetSpinnerRide : State == BehaviourState.Jump ? BehaviourState.FidgetSpinnerJump : BehaviourState.FidgetSpinnerRun;
        }
        else if (kind == ItemKind.PogoStick)
        {
            state = State == BehaviourState.Idle || isDrink ? BehaviourState.PogoStickRide : State == BehaviourState.Jump ? BehaviourState.PogoStickJump : BehaviourState.PogoStickRun;
        }
        else if (kind == ItemKind.Gokart)
        {
            // Go-karts don't check isDrink, so drinking on a level 2 kart yields Gokart2Run, not
            // Gokart2Ride.
            switch (newStateItem.level)
            {
                case 2:
                    state = State == BehaviourState.Idle ? BehaviourState.Gokart2Ride : State == BehaviourState.Jump ? BehaviourState.Gokart2Jump : BehaviourState.Gokart2Run;
                    break;
                case 3:
                    state = State == BehaviourState.Idle ? BehaviourState.Gokart3Ride : State == BehaviourState.Jump ? BehaviourState.Gokart3Jump : BehaviourState.Gokart3Run;
                    break;
                default:
                    state = State == BehaviourState.Idle ? BehaviourState.Gokart1Ride : State == BehaviourState.Jump ? BehaviourState.Gokart1Jump : BehaviourState.Gokart1Run;
                    break;
            }
        }

        // Hat visibility is adjusted only while the village battle manager exists and its
        // GameState is 0. It passes whether the mount is a SmallCar or AWD, and whether the player
        // is on foot.
        if (player != null && player.Body != null && VillageBattleEntranceManager.hasInstance && VillageBattleEntranceManager.Instance.GameState == 0)
        {
            player.Body.ShowOrHideHats(isVehicle && (kind == ItemKind.SmallCar || kind == ItemKind.AWD), kind == ItemKind.All);
        }

        // Mounted: play the ride pose, remember it as PropOldState and run the hook. Dismounted:
        // restore the on-foot state unless a seated pose was recorded. SitDownState is then reset,
        // so only the first dismount after sitting is skipped.
        if (kind != ItemKind.All)
        {
            PlayerStateInt(PropOldState, state);
            PlayerVehicleAnima(state);
            PropOldState = state;
            SetPlayCustomAnimation(state);
        }
        else
        {
            if (SitDownState != BehaviourState.SitDown)
            {
                SetCancelVehicle();
            }
            SitDownState = BehaviourState.No;
        }
        // For the local player, the animation button shows only on foot and outside BattleRoyale.
        // A room that is null also counts as outside BattleRoyale here.
        if (player != null && player.Attribute != null && player.Attribute.id == UserManager.current.ID)
            UIManager.Instance.GetPlane<ZenretecKeyBoard>("Keyboard").ShowOrHideAnimation(!(RoomManager.main != null && RoomManager.main.TYPE == CustomData.Map.MapType.BattleRoyale) && kind == ItemKind.All);//本人动画括号

        // Deactivating and reactivating the last body animator's object in the same frame makes
        // Unity re-enable that Animator after the mount change.
        if (anima != null && anima[anima.Length - 1] != null)
        {
            anima[anima.Length - 1].gameObject.SetActive(false);
            anima[anima.Length - 1].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Plays the current generic State on foot, syncs both recorded states to it, and runs the
    /// hook. It is public so that a caller can drop the vehicle pose directly.
    /// </summary>
    public void SetCancelVehicle()
    {
        PlayerStateInt(PropOldState, State);
        PlayerOldState = PropOldState = State;
        SetPlayCustomAnimation(State);
    }

    /// <summary>
    /// Waits the given seconds, then destroys the effects in the snapshot passed in.
    /// </summary>
    IEnumerator RemoveVehicleEffect(List<Effect> effects, float wait = 1.0f)
    {
        yield return new WaitForSeconds(wait);
        RemoveVehicleEffects(effects);
    }
    /// <summary>
    /// On an active object, the removal runs as a coroutine after 0.5 seconds on a fresh copy of
    /// VehicleVFXList. Coroutines can't be started on an inactive object, so otherwise the given
    /// list is removed at once.
    /// </summary>
    void RemoveVehicleEffects(List<Effect> effects, float wait)
    {
        if (gameObject.activeInHierarchy)
            StartCoroutine(RemoveVehicleEffect(VehicleVFXList.GetRange(0, VehicleVFXList.Count), 0.5f));
        else
            RemoveVehicleEffects(effects);
    }
    /// <summary>
    /// Drains the given list from the front, destroying each effect's object and dropping it from
    /// VehicleVFXList. Callers pass a copy, so VehicleVFXList isn't the list being drained. A null
    /// or empty list does nothing.
    /// </summary>
    void RemoveVehicleEffects(List<Effect> effects)
    {
        if (effects != null)
        {
            while (effects.Count > 0)
            {
                Effect effect = effects[0];
                if (effect.obj != null)
                    Destroy(effect.obj);
                effects.Remove(effect);
                //移除移动特效
                if (VehicleVFXList.Contains(effect))
                    VehicleVFXList.Remove(effect);
            }
        }
    }
    /// <summary>
    /// Started by name, so that StopCoroutine("DelayToTurnOffLight") can cancel it. After 10
    /// seconds it removes each light effect by path, using whatever vfxsList holds at that moment,
    /// and clears the light flag.
    /// </summary>
    IEnumerator DelayToTurnOffLight()
    {
        yield return new WaitForSeconds(10f);
        for (int j = 0; j < vfxsList[3].Count; j++)
        {
            RemoveVFX(CreateVFXData(vfxsList[3][j]));
        }
        IsHaveVFXLight = false;
    }
    /// <summary>
    /// Entries with a non-zero delay wait here before being created with the same removeByState
    /// flag.
    /// </summary>
    IEnumerator DelayStartVFX(VFXData vfxs, bool removeByState)
    {
        yield return new WaitForSeconds(vfxs.delay);
        PlayVFX(vfxs, removeByState);
    }
    /// <summary>
    /// Until OnEnableState runs 0.3 seconds later, isInit is false, and UpdateAnimation(string,
    /// ...) defers its pose update by 1 second.
    /// </summary>
    void OnEnable()
    {
        player = GetComponent<ZenretecPlayer>();
        audioSource = GetComponent<AudioSource>();
        isInit = false;
        Invoke("OnEnableState", 0.3f);
    }
    /// <summary>
    /// Clears isInit, so that after the next enable the item changes wait again for OnEnableState.
    /// </summary>
    public virtual void OnDisable()
    {
        isInit = false;
    }
    /// <summary>
    /// isSlide is cleared before State is assigned, because the setter ignores changes while
    /// sliding. If State is already Idle, for example on first enable since newState starts at
    /// Idle, the setter skips its whole body.
    /// </summary>
    void OnEnableState()
    {
        isSlide = false;
        isInit = true;
        PlayerOldState = PropOldState = BehaviourState.Idle;
        State = BehaviourState.Idle;
    }
    protected bool isInit = false;
    Animator[] _anima;
    /// <summary>
    /// Cached on first access, once player and Body exist. OnDestroy is the only place the cache is
    /// cleared.
    /// </summary>
    public Animator[] anima
    {
        get
        {
            if (_anima == null && player != null && player.Body != null)
            {
                _anima = player.Body.anima;
            }
            return _anima;
        }
    }
    /// <summary>
    /// Starts as a default ItemData. Until a real item is stored, isVehicle depends on that
    /// default's id.
    /// </summary>
    protected ItemData newStateItem = new ItemData();

    //粒子特效 声音
    public void UpdateAnimation(string aName, string[] sounds, List<List<string>> vfxs, ItemData _item)
    {
        // The item is stored first, because UpdateAnimation() and isVehicle read it. The old
        // effects and old lights are removed using the previous vfxsList before it is replaced
        // further down.
        newStateItem = _item;
        // Not yet initialised: the parameterless overload runs 1 second later and reads whatever
        // item is stored by then.
        if (isInit)
        {
            UpdateAnimation();
        }
        else
            Invoke("UpdateAnimation", 1f);
        SetSoundPaths(sounds);
        // Clears every effect of the previous mount.
        RemoveVehicleEffects(VehicleVFXList.GetRange(0, VehicleVFXList.Count), 0.0f);
        // Light effects are removed by path through EffectManager, not through VehicleVFXList, so
        // the old config is needed here.
        if (vfxsList != null && vfxsList.Count == 4)
        {
            for (int j = 0; j < vfxsList[3].Count; j++)
            {
                RemoveVFX(CreateVFXData(vfxsList[3][j]));
            }
        }
        // A pending timer would read the new vfxsList when it fires and switch off the new lights,
        // so it is cancelled before the swap.
        StopCoroutine("DelayToTurnOffLight");
        vfxsList = vfxs;
        if (vfxsList != null && vfxsList.Count == 4)
        {
            PlayVfxByPaths(vfxsList[0], true);
            // Resetting the flag makes LightVFXControl play the new lights. With isDelayRemove
            // true, they switch off after 10 seconds.
            IsHaveVFXLight = false;
            LightVFXControl(vfxsList[3], true);
        }
        // A pogo stick gets a single bounce 1 second after mounting, through PogoStickPlayerAnima.
        if (!string.IsNullOrEmpty(_item.id) && _item.kind == MelvaVo.ItemKind.PogoStick)
        {
            Invoke("PogoStickPlayerAnima", 1f);
        }
        // For the local player, isPlayerAnimator tracks whether the props report being off a
        // vehicle.
        if (player != null && player.Attribute != null && player.Attribute.id == UserManager.current.ID)
        {
            isPlayerAnimator = !player.Props.OnVehicle;
        }
    }

    /// <summary>
    /// Only sets the props' InInstance flag. Nothing else is done here.
    /// </summary>
    public void StopIdleAnimationWhenInstance()
    {
        player.Props.InInstance = true;
    }

    /// <summary>
    /// 停止玩家眨眼动画，进副本后禁止眨眼
    /// </summary>
    private void StopAnimation()
    {
        // Acts only while Idle and while the first body animator's object is active. It disables
        // every body Animator and every eye Animator, and nothing here re-enables them.
        if (State == BehaviourState.Idle && anima != null && anima.Length > 0 && anima[0].gameObject.activeSelf)
        {
            for (int i = 0; i < anima.Length; i++)
            {
                if (anima[i] != null)
                {
                    anima[i].enabled = false;
                }
            }

            if (player.Body != null && player.Body.eyeAnimator != null)
            {
                for (int i = 0; i < player.Body.eyeAnimator.Length; i++)
                {
                    if (player.Body.eyeAnimator[i] != null)
                    {
                        player.Body.eyeAnimator[i].enabled = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// While true, the State setter ignores every assignment.
    /// </summary>
    public bool isCTFCast = false;
    bool isPauseRanIdle = false;
    /// <summary>
    /// Stores the pause flag, then calls the custom-animation hook with the current State.
    /// </summary>
    public void isPauseRandomAnimation(bool isPause)
    {
        isPauseRanIdle = isPause;
        SetPlayCustomAnimation(State);
    }
    /// <summary>
    /// Set by UpdateAnimation(string, ...) for the local player only.
    /// </summary>
    public bool isPlayerAnimator = true;
    /// <summary>
    /// A null or empty list does nothing. If lights are off, they are played (not removed by state)
    /// and optionally timed. If they are already on, isDelayRemove restarts the timer and false
    /// cancels it. For example, Idle turns the lights on with a timer, and a following Run cancels
    /// the timer so the lights stay.
    /// </summary>
    void LightVFXControl(List<string> dataList, bool isDelayRemove)
    {
        if (dataList == null || dataList.Count == 0)
        {
            return;
        }
        if (!IsHaveVFXLight)
        {
            PlayVfxByPaths(dataList, false);
            IsHaveVFXLight = true;
            if (isDelayRemove)
            {
                // Started by name so that the StopCoroutine calls using the same name can find it.
                StartCoroutine("DelayToTurnOffLight");
            }
        }
        else
        {
            if (isDelayRemove)
            {
                StartCoroutine("DelayToTurnOffLight");
            }
            else
            {
                StopCoroutine("DelayToTurnOffLight");
            }
        }
    }
    /// <summary>
    /// Expects exactly three '|'-separated parts, for example "name_now|0.5|2", which gives delay
    /// 0.5 and life 2. Numbers are parsed with the invariant culture, so the decimal point is
    /// always '.'. Any other part count returns null, and a malformed number makes float.Parse
    /// throw.
    /// </summary>
    VFXData CreateVFXData(string str)
    {
        VFXData vfxData = new VFXData();
        string[] paths = str.Split('|');
        if (paths.Length == 3)
        {
            vfxData.path = paths[0];
            vfxData.delay = float.Parse(paths[1], CultureInfo.InvariantCulture);
            vfxData.life = float.Parse(paths[2], CultureInfo.InvariantCulture);
            return vfxData;
        }
        return null;
    }
    /// <summary>
    /// Entries with zero delay, or unparsable ones (null), go straight to PlayVFX, which logs null
    /// entries as errors. Entries with a delay start a coroutine each.
    /// </summary>
    void PlayVfxByPaths(List<string> vfxPaths, bool removeByState = true)
    {
        if (vfxPaths.Count > 0)
        {
            for (int i = 0; i < vfxPaths.Count; i++)
            {
                VFXData vfxs = CreateVFXData(vfxPaths[i]);
                if (vfxs == null || vfxs.delay == 0.0f)
                {
                    PlayVFX(vfxs, removeByState);
                }
                else
                {
                    StartCoroutine(DelayStartVFX(vfxs, removeByState));
                }
            }
        }
    }
    /// <summary>
    /// The second '_'-separated segment of the path chooses the parent. "now", compared
    /// case-insensitively, attaches the effect to the vehicle root. Anything else is a child path
    /// with '$' standing for '/', so "fx_Body$Wheel" attaches under Find("Body/Wheel"). The path
    /// needs at least one '_'.
    /// </summary>
    void PlayVFX(VFXData vfx, bool removeByState = true)
    {
        if (vfx == null || vfx.path.Length < 2)
        {
            Debug.LogError("PlayVfxByPaths Error!");
            return;
        }
        string[] pos = vfx.path.Split('_');
        string path = "Effect/Effect/Props/" + vfx.path;
        if (pos[1].ToLower() == "now")
        {
            EffectManager.main.AddEffect(path, player.Props.Vehicle, VehicleVFXList, vfx.life, removeByState);
        }
        else
        {
            // Find searches below the vehicle transform, using the '/'-separated relative path.
            Transform parentTransform = player.Props.Vehicle.Find(pos[1].Replace("$", "/"));
            EffectManager.main.AddEffect(path, parentTransform, VehicleVFXList, vfx.life, removeByState);
        }
    }
    /// <summary>
    /// Removes by resource path through EffectManager only. The matching entries in VehicleVFXList
    /// are left as they are.
    /// </summary>
    void RemoveVFX(VFXData vfx)
    {
        if (vfx == null || vfx.path.Length < 2)
        {
            Debug.LogError("PlayVfxByPaths Error!");
            return;
        }
        string path = "Effect/Effect/Props/" + vfx.path;
        EffectManager.main.RemoveEffect(path);
    }

    /// <summary>
    /// Expects exactly three names: [0] is played once immediately, [1] becomes the idle loop and
    /// [2] the run loop. An empty name clears that loop, and a null array or one of a different
    /// length clears both. The new loops take effect at the next Idle or Run transition.
    /// </summary>
    void SetSoundPaths(string[] sounds)
    {
        if (sounds != null && sounds.Length == 3)
        {
            if (sounds[0] != "")
                PlaySound.Play3DSound("sounds/" + sounds[0] + ".mp3", audioSource);
            if (sounds[1] != "")
            {
                IdleSoundPath = "sounds/" + sounds[1] + ".mp3";
            }
            else
            {
                IdleSoundPath = "";
            }
            if (sounds[2] != "")
            {
                RunSoundPath = "sounds/" + sounds[2] + ".mp3";
            }
            else
            {
                RunSoundPath = "";
            }
        }
        else
        {
            IdleSoundPath = "";
            RunSoundPath = "";
        }
    }

    /// <summary>
    /// True only when Idle and the controller, if present, reports no movement.
    /// </summary>
    public bool CanDigAndCast()
    {
        if (State != BehaviourState.Idle)
            return false;
        if (player.Controller != null && player.Controller.InMovement(false))
            return false;

        return true;
    }
    public void Dig(Vector3 point, DigOver _DigOver)
    {
        // The setter ignores this while sliding or during a CTF cast, but the turn below still
        // happens.
        State = BehaviourState.Dig;
        transform.LookAt(new Vector3(point.x, transform.position.y, point.z));     // Transform position LookAt
    }
    /// <summary>
    /// Refused while jumping or mounted. It returns true whenever these checks pass, even if the
    /// setter then ignores the change because of a slide or a CTF cast.
    /// </summary>
    public bool SitDown()
    {
        if (State != BehaviourState.Jump && !player.Props.OnVehicle)
        {
            State = BehaviourState.SitDown;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Skips the jump and vehicle checks. When mounted, SetAnimaState returns without playing
    /// anything for SitDown.
    /// </summary>
    public void ForciblySitDown()
    {
        State = BehaviourState.SitDown;
    }
    /// <summary>
    /// The order matters in both branches. State must be set before isSlide becomes true, and
    /// isSlide cleared before Idle is set, because the setter ignores every change while sliding.
    /// </summary>
    public void SetAnimation(bool _isSlide)
    {
        if (_isSlide)
        {
            State = BehaviourState.Slide;
            isSlide = _isSlide;
        }
        else
        {
            isSlide = _isSlide;
            State = BehaviourState.Idle;
        }
    }
    /// <summary>
    /// Same test as CanDigAndCast: Idle and not moving.
    /// </summary>
    public bool IsExecuteBehave()
    {
        if (State != BehaviourState.Idle)
            return false;
        if (player.Controller != null && player.Controller.InMovement(false))
            return false;

        return true;
    }
    /// <summary>
    /// Any state can be requested. The same slide and CTF guards apply, and the turn toward the
    /// point keeps the character's own height, so it never tilts.
    /// </summary>
    public void ExecuteBehave(BehaviourState behave, Vector3 point, DigOver _DigOver)
    {
        State = behave;
        transform.LookAt(new Vector3(point.x, transform.position.y, point.z));     // Transform position LookAt
    }
}
