/*
 * Drives a character's Animator states from requested BehaviourState values. Layer 0 gets the body
 * state after it is adjusted for water, low health, vehicles and parachutes, and layer 1 gets the
 * cast state. During a cast, layer-1 requests wait in pubgTempList; EndCastState runs 1.2 s after
 * SetStateCast, and LateUpdate then replays the queue one entry per frame until it is empty and
 * the cast is cleared. Looping 3D sounds follow the current state, and idle characters get a
 * random face animation after a delay, which PlayerAnimationEnd returns to Idle. A check every 0.2
 * s replays newState when the animator's clip no longer matches the one recorded at the last play.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MelvaVo;
using FenreLin.VillageBattle;
using SynchronizationBehavior;
using DG.Tweening;
using System.Linq;

//*----------------------------《百人战引擎》--------------------------------------
//*   工能：男男女女引擎玩家角色AI
//*                
//*----------------------------------------------------------------------
[RequireComponent(typeof(AniAMachine))]
public class ZenretecBrBehaviour : ZenretecBehaviour
{
    /// <summary>
    /// Guard for BattleRoyaleDyingEnd: cleared on entry and set back by UpdataIsTemp 2 s later, so
    /// calls inside that window do nothing.
    /// </summary>
    private bool isTemp = true;
    /// <summary>
    /// True while a face animation may be scheduled; SetAnimaInteger clears it once a face state
    /// plays, and PlayCustomAnimation and PlayNpcAnimator2 do nothing while it is false.
    /// </summary>
    private bool isPlayAnim = false;//是否播放动画
    /// <summary>
    /// Clip name read back from the animator after each play, compared by InitCurState to detect a
    /// drifted animator.
    /// </summary>
    string curState = "";
    private string strIdle = "";
    /// <summary>
    /// 是否在施法状态
    /// </summary>
    public bool isCast = false;
    /// <summary>
    /// 施法是否结束
    /// </summary>
    public bool isCastEnd = false;
    /// <summary>
    /// 脸部动作
    /// </summary>
    public BehaviourState faceAnimaState = BehaviourState.Idle;
    #region 属性
    /// <summary>
    /// Last state sent to layer 1 by SetAnimaPubgState; the parachute paths also write it directly.
    /// </summary>
    private BehaviourState pubgState;
    /// <summary>
    /// Layer-0 state saved when UpdateAnimation runs during a cast; EndCastState replays it once
    /// and resets it to No.
    /// </summary>
    private BehaviourState pubgTemp = BehaviourState.No;
    /// <summary>
    /// Layer-1 states requested while isCast is true, replayed in order by LateUpdate after the
    /// cast ends.
    /// </summary>
    private List<BehaviourState> pubgTempList = new List<BehaviourState>();
    #endregion

    /// <summary>
    /// 男男的 状态
    /// </summary>
    public BehaviourState BrState;
    /// <summary>
    /// 是否是NPC
    /// </summary>
    public bool isController = false;
    /// <summary>
    /// Starts the 0.2 s drift check, plays the first face animation after 15 s, and gives each
    /// non-null animator a ZenretecAnimator if it lacks one.
    /// </summary>
    private void Start()
    {
        InvokeRepeating("InitCurState", 0.2f, 0.2f);
        Invoke("DefInitFaceAnimation", 15f);
        //判断玩家是否有眨眼睛脚本
        if (anima != null) for (int i = 0; i < anima.Length; i++) { if (anima[i] != null && anima[i].GetComponent<ZenretecAnimator>() == null) { anima[i].gameObject.AddComponent<ZenretecAnimator>(); } }
    }
    public override BehaviourState State
    {
        get
        {
            // While casting, Run reads as CastRun, Jump as CastJump and every other state as
            // CastIdle; for example newState Idle with isCast true yields CastIdle.
            if (isCast)
            {
                if (newState == BehaviourState.Run) { return BehaviourState.CastRun; }
                else if (newState == BehaviourState.Jump) { return BehaviourState.CastJump; }
                else { return BehaviourState.CastIdle; }
            }
            return newState;
        }
        set
        {
            // Writes to an inactive object are dropped completely, BrState included.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            // Cast leaves newState and BrState untouched and only starts the layer-1 cast through
            // SetStateCast.
            if (value == BehaviourState.Cast) { SetStateCast();}
            else
            {
                // previousState holds the previous state; it is compared after newState has changed to decide
                // whether a looping sound must stop first.
                BehaviourState previousState = newState;
                if (newState != value)
                {
                    // Cast-prefixed values play their plain form on layer 0 and push Cast to layer
                    // 1, queued if a cast is running, while newState keeps the Cast-prefixed
                    // value.
                    if (value == BehaviourState.CastIdle) { SetCastState(BehaviourState.Idle); }
                    else if (value == BehaviourState.CastRun) { SetCastState(BehaviourState.Run); }
                    else if (value == BehaviourState.CastJump) { SetCastState(BehaviourState.Jump); }
                    else { SetAnimaState(value); }
                    newState = value;
                    // Inside this branch the state has just changed, so the argument is true and
                    // any looping sound is stopped before the new one is chosen.
                    UpdataPlay3DSound(!(previousState == newState));
                }
                // Recorded even when the value equals newState and nothing was replayed.
                BrState = value;
            }
        }
    }
    /// <summary>
    /// Unlike State, which returns a cast variant, this returns Cast itself during a cast.
    /// </summary>
    public BehaviourState CurState { get { return isCast ? BehaviourState.Cast : newState; } }
    /// <summary>
    /// 施法
    /// </summary>
    private void SetCastState(BehaviourState _state)
    {
        SetAnimaanAmaName(PlayerOldState, _state);
        PlayerOldState = _state;
        AddPubgState(BehaviourState.Cast);
    }
    /// <summary>
    /// 播放3D声音
    /// </summary>
    public void UpdataPlay3DSound(bool isState)
    {
        // Jump plays a one-shot, while Run, Idle and the swim states loop on the same AudioSource.
        if (isState) { AudioSourceStopLoop(); }
        switch (CurState)
        {
            case BehaviourState.Jump: if (player != null && !player.isWater) { PlaySound.Play3DSound(SoundURLConfig.Instance.JUMP, audioSource, false); } break;
            case BehaviourState.Run:
                // An empty path stops the loop instead; swimming is tested before isWater, so a
                // swimming player gets the swim sound even if isWater is also set.
                if (RunSoundPath != "")
                { if (player != null && player.isSwimming) { PlaySound.Play3DSound(SoundURLConfig.Instance.BR_WATER_4, audioSource, true); } else if (player != null && player.isWater) { PlaySound.Play3DSound(SoundURLConfig.Instance.BR_WATER_2, audioSource, true); } else { PlaySound.Play3DSound(RunSoundPath, audioSource, true); } }
                else { AudioSourceStopLoop(); }
                break;
            case BehaviourState.Idle:
                if (IdleSoundPath != "")
                { if (player != null && player.isSwimming) { PlaySound.Play3DSound(SoundURLConfig.Instance.BR_WATER_3, audioSource, true); } else if (player != null && player.isWater) { PlaySound.Play3DSound(SoundURLConfig.Instance.BR_WATER_1, audioSource, true); } else { PlaySound.Play3DSound(IdleSoundPath, audioSource, true); } }
                else { AudioSourceStopLoop(); }
                break;
            // The swim states play their loop without checking player.
            case BehaviourState.SwimRun: PlaySound.Play3DSound(SoundURLConfig.Instance.WATER_SWIMMING, audioSource, true); break;
            case BehaviourState.SwimIdle: PlaySound.Play3DSound(SoundURLConfig.Instance.WATER_IDLE, audioSource, true); break;
            default: AudioSourceStopLoop(); break;
        }
    }
    void AudioSourceStopLoop()
    {
        // Stops only when the component's AudioSource is looping, so a one-shot such as the jump
        // sound plays to its end.
        if (GetComponent<AudioSource>().loop)
        {
            audioSource.Stop();
        }
    }

    protected override BehaviourState SetAnimaState(BehaviourState state)
    {
        // After GetAnimaState, the first matching case wins: vehicle, in water at low health,
        // swimming off the parachute, low health, then the plain on-foot case.
        state = GetAnimaState(state);
        //驾驶状态
        if ((isVehicle ? (int)newStateItem.kind : -1) != -1)
        {
            UpdateState(state);
        }
        else
        {
            if (player != null && player.isWater && player.isYellowMyHp)
            {
                // For example, Run in water at low health becomes SwimMove, and Idle becomes
                // SwimDying.
                if (state == BehaviourState.Idle) { state = BehaviourState.SwimDying; }
                else { state = BehaviourState.SwimMove; }
                UpdateState(state);
            }
            else if (player != null && player.isSwimming && !player.isOnParachute)
            {
                if (state == BehaviourState.Idle || state == BehaviourState.SwimIdle) { state = BehaviourState.SwimIdle; }
                else { state = BehaviourState.SwimRun; }
                UpdateState(state);
            }
            else if (player != null && player.isYellowMyHp)
            {
                //如果没有打断
                if (!player.isDoMyHp)
                {
                    if (state == BehaviourState.Idle) { state = BehaviourState.DyingLoopIdle; }
                    else { state = BehaviourState.DyingLoopRun; }
                }
                UpdateState(state);
            }
            else
            {
                // Only this branch updates PropOldState and SitDownState and shows the keyboard's
                // animation panel for the local player.
                SetAnimaanAmaName(PlayerOldState, state);
                PlayerOldState = PropOldState = state;
                if (state == BehaviourState.SitDown) { SitDownState = state; }
                if (player != null && player.Attribute != null && player.Attribute.id == UserManager.current.ID)
                {
                    ZenretecKeyBoard tempKeyboard = UIManager.Instance.GetPlane<ZenretecKeyBoard>("Keyboard");
                    if (tempKeyboard != null) { tempKeyboard.ShowOrHideAnimation(true); }
                }
                AddPubgState(state);
            }
            // Controller characters return here and skip the parachute handling below.
            if (isController) { return state; }
            // The parachute handling below runs only for players other than the local user.
            if (player != null && player.Attribute != null && player.Attribute.id != UserManager.current.ID)
            {
                //如果是滑翔伞状态
                if (player.isOnParachute)
                {
                    //如果不是在滑翔的状态
                    switch (state)
                    {
                        // Open and Loop keep the character gliding; any other state while on the
                        // parachute means landing, and the landing pose follows 1 s later.
                        case BehaviourState.Parachute_1_Open: return state;
                        case BehaviourState.Parachute_1_Loop: return state;
                    }
                    if (player.Props != null)
                    {
                        player.Props.OnParachuteLand();
                        Invoke("UpdateOtherZenretecUseParachuteOver", 1);
                    }

                }
                else if (state == BehaviourState.Parachute_1_Open || state == BehaviourState.Parachute_1_Loop)
                {
                    // A parachute state arriving when the player is not on the parachute switches
                    // parachute use off and records Loop as the old state, yet the parachute state
                    // is still returned.
                    if (player.Props != null)
                    {
                        player.Props.SetUseParachute(false);
                        PlayerOldState = BehaviourState.Parachute_1_Loop;
                        if (!isCast)
                        {
                            pubgState = BehaviourState.Parachute_1_Loop;
                        }
                    }
                }
            }
        }

        return state;
    }
    /// <summary>
    /// 降落伞结束
    /// </summary>
    void UpdateOtherZenretecUseParachuteOver()
    {
        // Plays the landing state on both layers, starting from a Loop baseline, then records it
        // as PlayerOldState, PropOldState and pubgState.
        SetAnimaanAmaName(BehaviourState.Parachute_1_Loop, GetParachuteOverState());
        pubgState = BehaviourState.Parachute_1_Loop;
        SetAnimaPubgState(GetParachuteOverState());
        pubgState = PlayerOldState = PropOldState = GetParachuteOverState();
    }
    /// <summary>
    /// 降落伞结束状态
    /// </summary>
    BehaviourState GetParachuteOverState()
    {
        // CurState reads Cast during a cast, so landing in water mid-cast yields SwimRun.
        if (player != null && player.isSwimming) { return (CurState == BehaviourState.Idle ? BehaviourState.SwimIdle : BehaviourState.SwimRun); }
        else { return BehaviourState.Idle; }
    }
    /// <summary>
    /// Plays the state on layer 0 and records it in PlayerOldState, then routes the same state to
    /// layer 1 or to the cast queue; newState and PropOldState are left alone.
    /// </summary>
    public void UpdateState(BehaviourState state)
    {
        SetAnimaanAmaName(PlayerOldState, state);
        PlayerOldState = state;
        AddPubgState(state);
    }

    private void AddPubgState(BehaviourState state)
    {
        // Holding layer-1 requests during a cast keeps them from replacing the Cast animation on
        // that layer.
        if (isCast) { pubgTempList.Add(state); }
        else { SetAnimaPubgState(state); }
    }
    public BehaviourState GetPlayerOldState { get { return PlayerOldState; } }

    public void BattleRoyaleDyingEnd(string bs)
    {
        if (isTemp)
        {
            isTemp = false;
            // With the cast cleared first, CurState equals newState, so a Drink state is replayed
            // as Idle while newState and BrState keep the value read.
            SetCast(false);
			//玩家是咋喝酒的时候
			SetAnimaState(CurState == BehaviourState.Drink ? BehaviourState.Idle : CurState); 
			newState = CurState; BrState = CurState;
            Invoke("UpdataIsTemp", 2);
        }
    }

    private void UpdataIsTemp() { isTemp = true; }

    /// <summary>
    /// 设置施法
    /// </summary>
    public void SetStateCast()
    {
        // The Cast animation goes straight to layer 1 instead of through the queue, and each call
        // restarts the 1.2 s timer; casts at 0 s and 1 s end at 2.2 s.
        SetCast(true);
        isCastEnd = false;
        SetAnimaPubgState(BehaviourState.Cast);
        CancelInvoke("EndCastState");
        Invoke("EndCastState", 1.2f);
    }
    /// <summary>
    /// 设置有无施法状态
    /// </summary>
    /// <param name="_isCast"></param>
    private void SetCast(bool _isCast)
    {
        isCast = _isCast;
        //设置跑和走的状态
        if (ZenretecCreate.main.CurrentModule == ZenretecCreate.Module.BattleRoyale
            && player != null && player.Attribute != null && player.Attribute.id == UserManager.current.ID)
        {
            // Only for the local player in the BattleRoyale module: the cast flag is passed to the
            // movement run/walk setting.
            InputManager.instance.moveState.SetRunOrWalk(_isCast);
        }
    }
    /// <summary>
    /// 施法结束
    /// </summary>
    void EndCastState()
    {
        // isCast is still true here, so the layer-1 part of each UpdateState goes into
        // pubgTempList for LateUpdate to replay.
        if (pubgTemp != BehaviourState.No)
        {
            if (player != null && !player.isYellowMyHp)
            {
                UpdateState(pubgTemp);
            }
            pubgTemp = BehaviourState.No;
        }
        // At low health isCastEnd stays false, so LateUpdate does not drain the queue or clear the
        // cast.
        if (player != null && !player.isYellowMyHp)
        {
            UpdateState(PropOldState);
            isCastEnd = true;
        }
    }
    /// <summary>
    /// 设置AnimaName
    /// </summary>
    private void SetAnimaanAmaName(BehaviourState startState, BehaviourState endState)
    {
        // Every layer-0 play also re-arms the face animation through DefInitFaceAnimation.
        PlayAnimaIntegerAnimaName(0, endState);
        DefInitFaceAnimation();
    }
    /// <summary>
    /// 设置施法
    /// </summary>
    /// <param name="endState"></param>
    private void SetAnimaPubgState(BehaviourState endState)
    {
        PlayAnimaIntegerAnimaName(1, endState);
        pubgState = endState;
    }

    private void PlayAnimaIntegerAnimaName(int _layer, BehaviourState _state)
    { 
        // Nothing plays until isInit is set and the first animator is active; the last animator is
        // skipped and is restarted at the end of UpdateAnimation instead.
        if (anima!=null&&anima.Length > 0 && anima[0].gameObject.activeSelf && isInit)
        {
            for (int i = 0; i < anima.Length; i++)
            {
                if (i != anima.Length - 1 && anima[i] != null && anima[i].gameObject.activeSelf)
                {
                    anima[i].Play(_state.ToString(), _layer);
                }
            }
        }
        // The vehicle animation plays whether or not the animators above were played.
        if (player != null && player.Props != null && player.Props.Vehicle != null)
        {
            PlayerVehicleAnima(_state);
        }
        curState = getAnimaName();
    }
    private void InitCurState()
    {
        // Replays newState when the recorded clip differs from the current one, except when idle
        // on foot while a face animation holds isPlayAnim false; State reads CastIdle during a
        // cast, so that exception does not apply then.
        if (gameObject.activeInHierarchy && curState.Length>0 && curState != getAnimaName())
        {
            if ((!isPlayAnim && State == BehaviourState.Idle && !isVehicle)) { return; }
            SetAnimaState(newState);
        }
    }

    private string getAnimaName()
    {
        // Returns the clip of the first animator layer that has one, scanning animators and then
        // layers, or "" when none is found.
        if (anima != null && anima.Length > 0)
        {
            for (int i = 0; i < anima.Length; i++)
            {
                if (anima[i] != null && anima[i].layerCount> 0)
                {
                    for (int j = 0; j < anima[i].layerCount; j++)
                    {
                        AnimatorClipInfo[] state = anima[i].GetCurrentAnimatorClipInfo(j);
                        if (state != null && state.Length > 0 && state[0].clip != null)
                        {
                            return state[0].clip.name;
                        }
                    }
                }
            }
        }
        return "";
    }
    private void LateUpdate()
    {
        if (!isInit) { return; }
        // After a cast ends, one queued layer-1 state plays per frame; when the queue is empty or
        // health is low, the cast is cleared.
        if (isCastEnd && isCast)
        {
            if (pubgTempList.Count > 0 && player != null && !player.isYellowMyHp)
            {
                SetAnimaPubgState(pubgTempList[0]);
                pubgTempList.RemoveAt(0);
            }
            else
            {
                ClearPubgTempList();
            }
        }
    }
    /// <summary>
    /// 清除施法数组
    /// </summary>
    public void ClearPubgTempList()
    {
        // Emptying the queue and clearing both flags ends the cast, which also resets run/walk for
        // the local player.
        pubgTempList.Clear();
        isCastEnd = false;
        SetCast(false);
    }
    /// <summary>
    /// 设置RPG会战开始
    /// </summary>
    public void StartBattleRoyale()
    {
    }
    /// <summary>
    /// 设置RPG会战结束
    /// </summary>
    public void EndBattleRoyale(string bs)
    {
        // Cancels the pending timer and ends the cast at once.
        CancelInvoke("EndCastState");
        EndCastState();
    }
    /// <summary>
    /// 只要解决，Animation组件和种族人类的角色，出现了，Idle与Idle_S交替播放，会出现穿模的问题
    /// </summary>
    protected override void UpdateAnimation()
    {
        BehaviourState bs = BehaviourState.No;
        // When not in a vehicle, the kind is the integer -1 cast to ItemKind.
        ItemKind animaState = (ItemKind)(isVehicle ? (int)newStateItem.kind : -1);
        switch (animaState)
        {
            // Each vehicle kind maps CurState to a triple: Idle gives its Idle state, Jump its
            // Jump state, and anything else its Run state; for example Bike with CurState Run
            // gives BikeRun.
            case ItemKind.Bike: bs = CurState == BehaviourState.Idle ? BehaviourState.BikeIdle : (CurState == BehaviourState.Jump ? BehaviourState.BikeJump : BehaviourState.BikeRun); break;
            case ItemKind.Buggy: bs = CurState == BehaviourState.Idle ? BehaviourState.BuggyIdle : (CurState == BehaviourState.Jump ? BehaviourState.BuggyJump : BehaviourState.BuggyRun); break;
            case ItemKind.SoloWheel: bs = CurState == BehaviourState.Idle ? BehaviourState.SoloWheelIdle : (CurState == BehaviourState.Jump ? BehaviourState.SoloWheelJump : BehaviourState.SoloWheelRun); break;
            case ItemKind.TwoWheels: bs = CurState == BehaviourState.Idle ? BehaviourState.TwoWheelsIdle : (CurState == BehaviourState.Jump ? BehaviourState.TwoWheelsJump : BehaviourState.TwoWheelsRun); break;
            case ItemKind.Scooter: bs = CurState == BehaviourState.Idle ? BehaviourState.ScooterIdle : (CurState == BehaviourState.Jump ? BehaviourState.ScooterJump : BehaviourState.ScooterRun); break;
            case ItemKind.Unicycle: bs = CurState == BehaviourState.Idle ? BehaviourState.UnicycleIdle : (CurState == BehaviourState.Jump ? BehaviourState.UnicycleJump : BehaviourState.UnicycleRun); break;
            case ItemKind.Skateboard: bs = CurState == BehaviourState.Idle ? BehaviourState.SkateboardIdle : (CurState == BehaviourState.Jump ? BehaviourState.SkateboardJump : BehaviourState.SkateboardRun); break;
            case ItemKind.Cylinder: bs = CurState == BehaviourState.Idle ? BehaviourState.CylinderIdle : (CurState == BehaviourState.Jump ? BehaviourState.CylinderJump : BehaviourState.CylinderRun); break;
            case ItemKind.AWD: bs = CurState == BehaviourState.Idle ? BehaviourState.AWDIdle : (CurState == BehaviourState.Jump ? BehaviourState.AWDJump : BehaviourState.AWDRun); break;
            case ItemKind.SmallCar: bs = CurState == BehaviourState.Idle ? BehaviourState.SmallCarIdle : (CurState == BehaviourState.Jump ? BehaviourState.SmallCarJump : BehaviourState.SmallCarRun); break;
            case ItemKind.FidgetSpinner: bs = CurState == BehaviourState.Idle ? BehaviourState.FidgetSpinnerIdle : (CurState == BehaviourState.Jump ? BehaviourState.FidgetSpinnerJump : BehaviourState.FidgetSpinnerRun); break;
            case ItemKind.PogoStick: bs = CurState == BehaviourState.Idle ? BehaviourState.PogoStickIdle : (CurState == BehaviourState.Jump ? BehaviourState.PogoStickJump : BehaviourState.PogoStickRun); break;
            case ItemKind.Gokart:
                // Level 2 uses the Car states, level 3 the Gokart states, and any other level the
                // Trike states.
                switch (newStateItem.level)
                {
                    case 2: bs = CurState == BehaviourState.Idle ? BehaviourState.CarIdle : (CurState == BehaviourState.Jump ? BehaviourState.CarJump : BehaviourState.CarRun); break;
                    case 3: bs = CurState == BehaviourState.Idle ? BehaviourState.GokartIdle : (CurState == BehaviourState.Jump ? BehaviourState.GokartJump : BehaviourState.GokartRun); break;
                    default: bs = CurState == BehaviourState.Idle ? BehaviourState.TrikeIdle : (CurState == BehaviourState.Jump ? BehaviourState.TrikeJump : BehaviourState.TrikeRun); break; //三轮车
                }
                break;
        } 
        //显示或隐藏头像
        if (player != null &&player.Body != null && SingletonBehaviour<VillageBattleEntranceManager>.Instance.GameState == VillageBattleEntranceManager.VBActivityState.None)
        {
            // The first flag is true only in a SmallCar or AWD, and the second is true only for
            // ItemKind.All.
            player.Body.ShowOrHideHats(isVehicle && (animaState == ItemKind.SmallCar || animaState == ItemKind.AWD), animaState == ItemKind.All);
        }
        if (animaState != ItemKind.All)
        {
            UpdateState(bs);
            // Only the first UpdateAnimation during a cast saves PropOldState into pubgTemp, for
            // EndCastState to replay.
            if (isCast && pubgTemp == BehaviourState.No) { pubgTemp = PropOldState; }
            if (player.Props != null)
            {
                PlayerVehicleAnima(bs);
            }
            PropOldState = bs;
            SetPlayCustomAnimation(bs);
        }
        else
        {
            // A SitDown recorded by SetAnimaState skips this replay once; SitDownState is then
            // reset to No.
            if (SitDownState != BehaviourState.SitDown)
            {
                UpdateState(CurState);
                if (isCast && pubgTemp == BehaviourState.No) { pubgTemp = PropOldState; }
                PlayerOldState = PropOldState = CurState;
                // Low health replaces the replayed state with Dying on both layers.
                if (player != null && player.isYellowMyHp) { UpdateState(BehaviourState.Dying); }
                if (player != null && player.DrinkJuiceCall != null) player.DrinkJuiceCall();
                UpdataPlay3DSound(true);
            }
            SitDownState = BehaviourState.No;
        }
        // On foot only, a final replay of the public State, which is the cast form while casting.
        if (animaState == ItemKind.All) { UpdateState(State); }
        // For the local player, the keyboard's animation panel is shown only when the kind is
        // ItemKind.All.
        if (player != null && player.Attribute != null && player.Attribute.id == UserManager.current.ID) { UIManager.Instance.GetPlane<ZenretecKeyBoard>("Keyboard").ShowOrHideAnimation(animaState == ItemKind.All); }
        //失效再生效
        if (anima != null && anima.Length > 0 && anima[anima.Length - 1] != null) { anima[anima.Length - 1].gameObject.SetActive(false); anima[anima.Length - 1].gameObject.SetActive(true); }
    }
    /// <summary>
    /// 滑翔伞飘状态
    /// </summary>
    public void ParachuteLoop() { State = BehaviourState.Parachute_1_Loop; }
    /// <summary>
    /// 初始化眨眼动作
    /// </summary>
    private void DefInitFaceAnimation()
    {
        // Runs after every layer-0 play and 15 s after Start; it resets the face to Idle and
        // allows a new face animation to be scheduled.
        if (isInit && !isVehicle)
        {
            isPlayAnim = true;
            faceAnimaState = BehaviourState.Idle;
            SetPlayCustomAnimation(State);
        }
    }
    /// <summary>
    /// 设置脸部开始动作
    /// </summary>
    /// <param name="state"></param>
    protected override void SetPlayCustomAnimation(BehaviourState state)
    {
        if (isVehicle) { return; }
        // A face animation is scheduled only for an idle player animator outside village battles
        // and CTF modules; during a cast State reads CastIdle, so the else branch pauses the face.
        if (isPlayerAnimator && SingletonBehaviour<VillageBattleEntranceManager>.hasInstance
            && SingletonBehaviour<VillageBattleEntranceManager>.Instance.GameState == VillageBattleEntranceManager.VBActivityState.None
            && ZenretecCreate.main != null
            && ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.CTFGame
            && ZenretecCreate.main.CurrentModule != ZenretecCreate.Module.CTFTrainMode
            && state == BehaviourState.Idle)
        {
            if (isPlayAnim)
            {
                // Cancelling first and then invoking restarts the 5 s wait on every idle call, so
                // the face plays only after 5 s without another call.
                if (IsInvoking("PlayCustomAnimation")) { CancelInvoke("PlayCustomAnimation"); }
                if (faceAnimaState == BehaviourState.Idle && !IsInvoking("PlayCustomAnimation"))
                {
                    Invoke("PlayCustomAnimation", 5);
                }
            }
        }
        else
        {
            if (IsInvoking("PlayCustomAnimation")) { CancelInvoke("PlayCustomAnimation"); }
            if (faceAnimaState != BehaviourState.Idle) { PlayerAnimationEnd(faceAnimaState); }
        }
    }
    /// <summary>
    /// 播放脸部动作
    /// </summary>
    void PlayCustomAnimation()
    {
        if (isPlayerAnimator && isPlayAnim && State == BehaviourState.Idle && !isVehicle)
        {
            faceAnimaState = State;
            // Range with integer bounds gives 1 to 100, so blinkeye, idle1 and idle2 each get 20
            // values, smile and smile2 13 each, and smile3 the remaining 14.
            int ran = UnityEngine.Random.Range(1, 101);
            if (ran> 80) { faceAnimaState = BehaviourState.blinkeye; }
            else if (ran> 60) { faceAnimaState = BehaviourState.idle1; }
            else if (ran> 40) { faceAnimaState = BehaviourState.idle2; }
            else if (ran> 27) { faceAnimaState = BehaviourState.smile; }
            else if (ran> 14) { faceAnimaState = BehaviourState.smile2; }
            else { faceAnimaState = BehaviourState.smile3; }
            PlayNpcAnimator2();
        }
    }
    /// <summary>
    /// 播放角色动画
    /// </summary>
    /// <param name="bs"></param>
    /// <param name="isSend"></param>
    public void PlayNpcAnimator(BehaviourState bs, bool isSend)
    {
        // With isSend true the state is only sent through CharacterManager and not played here;
        // otherwise it plays now if the face is idle, or 0.3 s after ending the current face
        // animation.
        if (isPlayerAnimator && State == BehaviourState.Idle && !isVehicle)
        {
            //bs 有新动作起来的动作
            if (isSend) { CharacterManager.main.SendBehaviourState(bs); }
            else
            {
                if (faceAnimaState == BehaviourState.Idle)//当前动作处于idle时 执行缓存动画
                {
                    if (IsInvoking("PlayCustomAnimation")) { CancelInvoke("PlayCustomAnimation"); }
                    isPlayAnim = true;
                    faceAnimaState = bs;
                    PlayNpcAnimator2();
                }
                else//当前动作没有 执行缓存动画
                {
                    PlayerAnimationEnd(faceAnimaState);
                    isPlayAnim = true;
                    faceAnimaState = bs;
                    Invoke("PlayNpcAnimator2", 0.3f);
                }
            }
        }
    }
    /// <summary>
    /// 执行缓存动画
    /// </summary>
    void PlayNpcAnimator2()
    {
        // The conditions are checked again because the 0.3 s delay in PlayNpcAnimator may have let
        // the state change.
        if (isPlayerAnimator && isPlayAnim && State == BehaviourState.Idle && !isVehicle)
        {
            SetAnimaInteger(faceAnimaState);
        }
    }
    /// <summary>
    /// 设置播放
    /// </summary>
    /// <param name="_state"></param>
    protected override void SetAnimaInteger(BehaviourState _state)
    {
        if (anima!=null && anima.Length > 0 && anima[0].gameObject.activeSelf && isInit && !isVehicle)
        {
            // Clearing isPlayAnim blocks further face scheduling until PlayerAnimationEnd sets it
            // again.
            isPlayAnim = false;
            for (int i = 0; i < anima.Length; i++)
            {
                if (i != anima.Length - 1 && anima[i] != null && anima[i].gameObject.activeSelf)
                {
					// The same state name plays on layers 0 and 1 of every active animator except
					// the last, then on the active eye animators.
					anima[i].Play(_state.ToString(), 0);
					anima[i].Play(_state.ToString(), 1);
				}
			}
            if (player.Body != null && player.Body.eyeAnimator != null)
            {
                for (int i = 0; i < player.Body.eyeAnimator.Length; i++)
                {
                    if (player.Body.eyeAnimator[i] != null && player.Body.eyeAnimator[i].gameObject.activeSelf)
                    {
                        player.Body.eyeAnimator[i].Play(_state.ToString());
                    }
                }
            }
            curState = getAnimaName();
        }
    }
    /// <summary>
    /// 动画结束
    /// </summary>
    /// <param name="_state"></param>
    public void PlayerAnimationEnd(BehaviourState _state)
    {
        // Only the case where isPlayAnim and isVehicle are both true is ignored; otherwise the
        // face returns to Idle on both layers and a new face animation is scheduled.
        if(isPlayAnim && isVehicle)
        {
            return;
        }
        faceAnimaState = BehaviourState.Idle;
        SetAnimaInteger(faceAnimaState);
        isPlayAnim = true;
        SetPlayCustomAnimation(State);
    }
}
