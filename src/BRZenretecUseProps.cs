/*
 * Battle-royale prop use: Hold attaches a prop under the player's prop parent using offsets from
 * role prop data. Both Use overloads check the player's state and the cooldown, turn the player
 * horizontally toward the target, and block further uses for one second through isCTFCast. They
 * then start a coroutine that, after 0.2 s, sends success feedback, syncs a CTFCast behaviour and
 * calls AnimationCallBack. AnimationCallBack runs the prop's effect. For an initiative body use it
 * also deducts energy, starts the cooldown and consumes a backpack consumable; robot owners only
 * consume the item. Range-0 props are unloaded and re-held after the hit interval through ReHold,
 * and Update fires automatic uses at locked Enemy or Pirate targets.
 */
using SocktProtocol;
using System.Collections;
using UnityEngine;
using MelvaVo;
using ZenretecPlayerSpace;
using CalteNex;
using FenreLin.BattleRoyale;

public class BRZenretecUseProps : ZenretecUseProps {
    /// <summary>
    /// When true, the ray-hit Use hands off to the base implementation right after the state check.
    /// </summary>
    private bool isUseBaseProps = false;
    /// <summary>
    /// Pending UseCurrentProp coroutine; each new Use stops it, so only the latest use resolves.
    /// </summary>
    private Coroutine isCoroutine;
    /// <summary>
    /// Set when a use starts and cleared by RmoveCTFCast one second later. While it is set,
    /// CheckUseState rejects uses and Update skips auto attack, so there is at most one use per
    /// second.
    /// </summary>
    private bool isCTFCast = false;
    public bool isAI = false; // 是不是机器人用的

    protected override void OnDestroy() {
        isCoroutine = null;
        base.OnDestroy();
    }
    /// <summary>
    /// Each frame, with auto attack on, role data loaded and no cast running, this uses the prop on
    /// the local user's locked Enemy or Pirate target and passes that target's layer.
    /// </summary>
    void Update() {
        if (SingletonBehaviour<BRPlayerManager>.hasInstance && SingletonBehaviour<BRPlayerManager>.Instance.isAutoAttack == true
            && isCTFCast == false && rolePropData != null) {
            BRLockTarget lockedTarget = null;
            if (Player && Player.Body.attribute.id == UserManager.current.ID && PlayerEyes.HasInstance() &&
                PlayerEyes.Instance.GetLockedTarget<BRLockTarget>(out lockedTarget)) {
                if (lockedTarget.type == BRLockTargetType.Enemy || lockedTarget.type == BRLockTargetType.Pirate) {
                    Use(lockedTarget.transform, true, lockedTarget.gameObject.layer);
                }
            }
        }
    }
    /// <summary>
    /// 携带物品使用后回调
    /// </summary>
    public override void AnimationCallBack() {
        if (currentUseProp != null) {
            // If PropFuction returns false, the code sends data-error feedback and returns early,
            // so no energy, cooldown or backpack use happens.
            if (!currentUseProp.PropFuction(isInitiative, transform, role, rolePropData.target_layer, rolePropData.ignore_layer, targetPosition,targetTransform)) {
                Feedback(UseResult.DataError);
                targetTransform = null;
                return;
            }
            var owner = base.gameObject.GetComponent<BRPlayerBehaviour>();            
            if (role == RoleType.Body && isInitiative) {
                // The energy cost is requested as a negative addition.
                EnergyManager.Instance.RequestAddEnergy(-rolePropData.energy);
                SkillCDFactory.CreateCd(RolePropCD, int.Parse(currentUseProp.attribute.id));
                if ((currentUseProp.propData.attack_type == PropType.Consume) && SingletonBehaviour<BattleRoyaleBackPackManager>.Instance != null)
                {
                    var goods_id = 0;
                    // TryParse leaves goods_id at 0 for a non-numeric id, and the backpack lookup
                    // then decides whether anything is used.
                    int.TryParse(currentUseProp.attribute.id, out goods_id);
                    var itemInGame = SingletonBehaviour<BattleRoyaleBackPackManager>.Instance.GetBackpackDataByItemId(goods_id, Player.Body.attribute.id);
                    // Only when an amount remains: one unit is requested from the server and a
                    // useItem quest event is raised with amount 1.
                    if (itemInGame != null && itemInGame.amount > 0)
                    {
                        SingletonBehaviour<BattleRoyaleBackPackManager>.Instance.RequestUseItemInBackpackToServer(goods_id, 1, UserManager.current.ID);

                        ChestItemInMultiPlayerGameInstance item_data = new ChestItemInMultiPlayerGameInstance();
                        item_data.item_id = itemInGame.item_id;
                        item_data.amount = 1;
                        EventDispatcher.Instance.DispatchEvent(Quest.QuestBRGameCheckType.useItem.ToString(), item_data);
                    }
                }  
            } else if (owner != null && owner.myInfo != null && owner.myInfo.is_robot == 1) {
                //如果是机器人吃药逻辑
                if (currentUseProp.propData.attack_type == PropType.Consume && SingletonBehaviour<BattleRoyaleBackPackManager>.Instance != null) {                     
                    // Robot path: consumes one unit against the robot's own body id, with no
                    // energy cost, cooldown or quest event.
                    var goods_id = 0; 
                    int.TryParse(currentUseProp.attribute.id, out goods_id);
                    if (Player != null && Player.Body != null && Player.Body.attribute != null) {
                        var itemInGame = SingletonBehaviour<BattleRoyaleBackPackManager>.Instance.GetBackpackDataByItemId(goods_id, Player.Body.attribute.id);
                        if (itemInGame != null && itemInGame.amount > 0) {
                            SingletonBehaviour<BattleRoyaleBackPackManager>.Instance.RequestUseItemInBackpackToServer(goods_id, 1, Player.Body.attribute.id);
                        }
                    }                   
                }
            } 

            // Range-0 props are reloaded. Any running ReHold is stopped first so timers don't
            // stack, then a new one waits for the hit interval derived from RolePropCD.
            if ((int)currentUseProp.propData.range == 0) {
                if (reHoldCoroutine != null) {
                    StopCoroutine(reHoldCoroutine);
                }
                reHoldCoroutine = StartCoroutine(ReHold(CurrentItemID, CharacterControl.Instance.HandleHitIntervalTime(RolePropCD)));
            }

            // Cleared so a later use cannot act on this target.
            targetTransform = null;
        }
    }

    /// <summary>
    /// 按住使用携带物品
    /// </summary>
    public override bool Hold(PropBase prop) {
        if (prop == null) {
            UnityEngine.Debug.LogWarning("[BRZenretecUseProps.Hold]  PropBase is null!");
            return false;
        }
        // Role data is looked up by the prop's numeric id; int.Parse throws for a non-numeric id.
        rolePropData = SingletonBehaviour<BRPlayerManager>.Instance.GetRolePropData(int.Parse(prop.attribute.id));
        if (rolePropData == null) {
            UnityEngine.Debug.LogWarning("[ObjectUseProp.Hold]  RolePropData is null!");
            return false;
        }
        Transform parent = null;
        // The parent comes from ZenretecBody.prop if present, otherwise from a child named "prop";
        // if there is neither, Hold fails.
        if (GetComponent<ZenretecBody>() != null)
            parent = GetComponent<ZenretecBody>().prop;
        if (parent == null)
            parent = transform.Find("prop");
        if (parent == null) {
            UnityEngine.Debug.LogWarning("[ObjectUseProp.Hold]  Prop parent is null!");
            return false;
        }
        // A speed of 0 in role data keeps the prop's own speed.
        prop.speed = rolePropData.speed != 0 ? rolePropData.speed : prop.speed;
        prop.transform.SetParent(parent);
        prop.transform.localPosition = rolePropData.SwitchVector(rolePropData.hold_local_position);
        prop.transform.localScale = rolePropData.SwitchVector(rolePropData.hold_local_scale);
        prop.transform.localEulerAngles = rolePropData.SwitchVector(rolePropData.hold_local_euler_angles);
        currentUseProp = prop;
        currentUseProp.isAI = isAI;
        AddByRemoveLODGroup(LODGroupType.UseProp, currentUseProp.transform, true, 0);
        return true;
    }

    /// <summary>
    /// 使用携带物品
    /// </summary>
    /// <param name="isInitiative">是否主动(攻击，治疗等主动操作)，非主动(环境变化等)</param>
    /// <param name="layer">目标所在层</param>
    /// <returns>true：使用携带</returns>
    public override bool Use(Vector3 targetPosition, bool isInitiative = false, int layer = 0, Transform targetTransform = null) {
        if (!CheckUseState()) {
            return false;
        }
        if (currentUseProp == null) {
            // NoProp feedback only for an initiative use outside re-hold whose layer bit is set in
            // allowUseProps; for example, layer 8 tests bit 256.
            if (!inReHold && isInitiative && ((allowUseProps & (1 << layer)) != 0)) {
                Feedback(UseResult.NoProp);
            }
            return false;
        }
        if (Player.Body.attribute.id == UserManager.current.ID) {
            if (Player.BrPlayer != null) {
                Player.BrPlayer.GameUI.SetDefalutFruits(false);
            }
        }
        if (isInitiative) {
            // For initiative uses, the cooldown check runs first and the prop's own Check second.
            // On a failed check the prop's UseFeedback gets the first chance, and generic Feedback
            // runs only if it returns false. Non-initiative uses skip both checks.
            UseResult checkResult = Check(currentUseProp, targetPosition, layer);
            if (checkResult != UseResult.Successful) {
                if (!currentUseProp.UseFeedback(checkResult, transform, targetPosition, layer)) {
                    Feedback(checkResult);
                }
                return false;
            }
            if (!currentUseProp.Check(transform, targetPosition, layer)) {
                return false;
            }
        }
        // Stored for UseCurrentProp and AnimationCallBack, which read these fields after the
        // delay.
        this.isInitiative = isInitiative;
        this.targetPosition = targetPosition;
        this.targetTransform = targetTransform;

        // 使用特效处理
        if (Player != null && Player.BrBehavior != null) {
            isCTFCast = true;
            Player.BrBehavior.State = SynchronizationBehavior.BehaviourState.Cast;
            // Using the player's own y keeps the turn horizontal.
            Player.transform.LookAt(new Vector3(targetPosition.x, Player.transform.position.y, targetPosition.z));
            Invoke("RmoveCTFCast", 1);
        }
        if (isCoroutine != null) {
            StopCoroutine(isCoroutine);
        }
        // An empty RaycastHit with a real position selects the position branch in UseCurrentProp.
        isCoroutine = StartCoroutine(UseCurrentProp(new RaycastHit(), targetPosition, layer));
        return true;
    }
    /// <summary>
    /// 使用携带物品
    /// </summary>
    public override bool Use(RaycastHit target) {
        // Ray-hit variant of the flow above: always initiative, uses the hit object's layer for
        // the NoProp mask, and takes its target position from the prop.
        if (!CheckUseState()) {
            return false;
        }

        if (isUseBaseProps) {
            return base.Use(target);
        }

        if (currentUseProp == null) {
            if ((!inReHold) && ((allowUseProps & (1 << target.transform.gameObject.layer)) != 0)) {
                Feedback(UseResult.NoProp);
            }
            return false;
        }

        if (Player.Body.attribute.id == UserManager.current.ID) {
            if (Player.BrPlayer != null) {
                Player.BrPlayer.GameUI.SetDefalutFruits(false);
            }
        }
        UseResult checkResult = Check(currentUseProp, target);
        if (checkResult != UseResult.Successful) {
            if (!currentUseProp.UseFeedback(checkResult, transform, target)) {
                Feedback(checkResult);
            }
            return false;
        }
        if (!currentUseProp.Check(transform, target)) {
            return false;
        }

        isInitiative = true;
        targetPosition = currentUseProp.GetTargetPosition(target);

        // 使用特效处理
        if (Player != null && Player.BrBehavior != null) {
            isCTFCast = true;
            Player.BrBehavior.State = SynchronizationBehavior.BehaviourState.Cast;
            Player.transform.LookAt(new Vector3(targetPosition.x, Player.transform.position.y, targetPosition.z));
            Invoke("RmoveCTFCast", 1);
        }

        if (isCoroutine != null) {
            StopCoroutine(isCoroutine);
        }
        // A zero position selects the ray-hit branch in UseCurrentProp.
        isCoroutine = StartCoroutine(UseCurrentProp(target, Vector3.zero, 0));
        return true;
    }
    /// <summary>
    /// 检测携带状态是否可以使用
    /// </summary>
    bool CheckUseState() {
        // Rejects a use when there is no player, a cast is running, isYellowMyHp is set, the
        // player is swimming or parachuting, or the previous behaviour state is drinking, standing
        // up, a swim state or a dying state.
        if (Player == null || isCTFCast == true || Player.isYellowMyHp || Player.isSwimming || Player.isOnParachute ||
              Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.Drink || Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.StandUp ||
              Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.SwimRun || Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.SwimDying ||
              Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.DyingLoopRun || Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.DyingLoopIdle ||
              Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.SwimMove || Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.SwimIdle ||
              Player.BrBehavior.GetPlayerOldState == SynchronizationBehavior.BehaviourState.Dying) {
            return false;
        }

        // For the local user on a vehicle, the use asks the UI to leave the vehicle and is
        // rejected; with no BrPlayer it falls through to true.
        if (Player.Props.OnVehicle && Player.Body.attribute.id == UserManager.current.ID) {
            if (Player.BrPlayer != null) {
                Player.BrPlayer.GameUI.OnLeaveVehicle();
                return false;
            }
        }
        return true;
    }
    IEnumerator UseCurrentProp(RaycastHit target, Vector3 pos, int layer, float time = 0.2f) {
        yield return new WaitForSeconds(time);
        // currentUseProp is read again after CheckCurrentProp, so feedback is skipped if it is
        // null by then; AnimationCallBack also does nothing without a prop.
        CheckCurrentProp(currentUseProp);
        // A non-zero position means the position-based Use made this call; the ray-hit Use passes
        // a zero position.
        if (currentUseProp != null && pos != Vector3.zero) {
            currentUseProp.UseFeedback(UseResult.Successful, transform, pos, layer);
        } else if (currentUseProp != null && isInitiative) {
            currentUseProp.UseFeedback(UseResult.Successful, transform, target);
        }
        SetBehaviorSynchronization(SynchronizationBehavior.BehaviourState.CTFCast, targetPosition, targetTransform);
        AnimationCallBack();
    }
    /// <summary>
    /// Invoked by name one second after each cast starts.
    /// </summary>
    void RmoveCTFCast() {
        isCTFCast = false;
    }
    /// <summary>
    /// 检查使用携带物品条件
    /// </summary>
    protected override UseResult Check(PropBase prop, Vector3 targetPositon, int layer) {
        // The cooldown is keyed by the prop's numeric id and uses the hit interval derived from
        // RolePropCD.
        if (IsCDing(int.Parse(prop.attribute.id), CharacterControl.Instance.HandleHitIntervalTime(RolePropCD), true)) {
            return UseResult.InCD;
        }
        return UseResult.Successful;
    }

    /// <summary>
    /// Unloads the prop and sets inReHold, which suppresses NoProp feedback in Use. After the wait
    /// it re-equips itemID only if nothing was held in the meantime, then waits one more frame
    /// before clearing inReHold.
    /// </summary>
    public override IEnumerator ReHold(int itemID, float time) {
        Unload(false);
        inReHold = true;
        yield return new WaitForSeconds(time);
        if (currentUseProp == null) {
            SetCurrentUseProp(itemID, null);
        }
        yield return 0;
        inReHold = false;
    }
}
