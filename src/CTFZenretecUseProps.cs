/*
 * Equips and fires props for a player in the CTF mode, on top of ZenretecUseProps. When
 * auto-attack is on, the local player's copy fires at the nearest enemy in range. A successful Use
 * turns the player toward the target, sets the Cast state and locks further casts for 1 s through
 * isCTFCast. It then starts a coroutine that, 0.2 s later, reports success, syncs the CTFCast
 * behaviour and calls AnimationCallBack. Starting a new use stops the one still pending.
 */
using System.Collections;
using CalteNex;

using UnityEngine;

public class CTFZenretecUseProps : ZenretecUseProps
{
    /// <summary>
    /// When true, the RaycastHit overload of Use hands off to the base class.
    /// </summary>
    private bool isUseBaseProps = false;
    /// <summary>
    /// Set by Use only when the player has a BrBehavior and cleared 1 s later by RmoveCTFCast;
    /// while set, every Use call returns false.
    /// </summary>
    private bool isCTFCast = false;
    /// <summary>
    /// Handle of the pending UseCurrentProp, so the next Use can stop it.
    /// </summary>
    private Coroutine isCoroutine = null;

    void Start()
    {
    }

    void Update()
    {
        // Auto-attack runs only on the body whose id matches the current user, and waits for the
        // cast lock to clear.
        if (CTFPlayerManager.hasInstance && CTFPlayerManager.Instance.isAutoAttack && !isCTFCast && rolePropData != null && Player != null && Player.Body.attribute.id == UserManager.current.ID)
        {
            ZenretecPlayer target = CTFPlayerManager.Instance.GetLatelyZenretec(transform.position, rolePropData.effective_distance, IsWithinDistance);
            if (target != null)
            {
                // Aims 0.5 units above the target's pivot and passes the target's layer so that
                // Check can validate it.
                Use(target.transform.position + Vector3.up * 0.5f, true, target.gameObject.layer);
            }
        }
    }

    protected override void OnDestroy()
    {
        isCoroutine = null;
        base.OnDestroy();
    }

    public override bool Hold(CalteNex.PropBase prop)
    {
        if (prop == null)
        {
            Debug.LogWarning("[CTFZenretecUseProps.Hold]  PropBase is null!");
            return false;
        }
        // The prop id is parsed as an int to look up role data; a non-numeric id throws here.
        this.rolePropData = CTFUIManager.Instance.GetRolePropData(int.Parse(prop.attribute.id));
        if (rolePropData == null)
        {
            Debug.LogWarning("[CTFZenretecUseProps.Hold]  RolePropData is null!");
            return false;
        }
        Transform child = null;
        // The body's prop anchor is preferred, with a child named "prop" as the fallback.
        if (GetComponent<ZenretecPlayerSpace.ZenretecBody>() != null)
        {
            child = GetComponent<ZenretecPlayerSpace.ZenretecBody>().prop;
        }
        if (child == null)
        {
            child = transform.Find("prop");
        }

        if (child == null)
        {
            Debug.LogWarning("[CTFZenretecUseProps.Hold]  Prop parent is null!");
            return false;
        }
        // A role speed of 0 keeps the prop's own speed.
        prop.speed = rolePropData.speed == 0 ? prop.speed : rolePropData.speed;
        prop.transform.SetParent(child);
        prop.transform.localPosition = rolePropData.SwitchVector(rolePropData.hold_local_position);
        prop.transform.localScale = rolePropData.SwitchVector(rolePropData.hold_local_scale);
        prop.transform.localEulerAngles = rolePropData.SwitchVector(rolePropData.hold_local_euler_angles);
        this.currentUseProp = prop;

        AddByRemoveLODGroup(ObjectUseProp.LODGroupType.UseProp, currentUseProp.transform, true);

        return true;
    }

    public override bool Use(Vector3 targetPosition, bool isInitiative = false, int layer = 0, Transform targetTransform = null)
    {
        if (isCTFCast)
            return false;
        if (currentUseProp == null)
        {
            // NoProp feedback is given only for player-started uses outside ReHold whose target
            // layer is in allowUseProps.
            if (!inReHold && isInitiative && (allowUseProps.value & (1 << layer)) != 0)
            {
                Feedback(UseResult.NoProp);
            }
            return false;
        }

        // Non-initiative calls skip validation entirely. On failure, the prop's own UseFeedback
        // gets the first chance and the generic Feedback is used only if it declines.
        if (isInitiative)
        {
            UseResult result = Check(currentUseProp, targetPosition, layer);
            if (result != UseResult.Successful)
            {
                if (!currentUseProp.UseFeedback(result, transform, targetPosition, layer))
                {
                    Feedback(result);
                }
                return false;
            }
            else if (!currentUseProp.Check(transform, targetPosition, layer))
            {
                return false;
            }
        }
        this.isInitiative = isInitiative;
        this.targetPosition = targetPosition;

        // Without a BrBehavior the cast lock is never set, so repeated calls are not throttled.
        if (Player != null && Player.BrBehavior != null)
        {
            isCTFCast = true;
            Player.BrBehavior.State = SynchronizationBehavior.BehaviourState.Cast;
            Player.transform.LookAt(new Vector3(targetPosition.x, Player.transform.position.y, targetPosition.z));
            this.Invoke("RmoveCTFCast", 1f);
        }
        if (isCoroutine != null)
        {
            StopCoroutine(isCoroutine);
        }
        isCoroutine = StartCoroutine(UseCurrentProp(default(RaycastHit), targetPosition, layer, 0.2f));
        return true;
    }

    /// <summary>
    /// Always treated as player-initiated. The target position comes from the prop, and
    /// Vector3.zero is passed so that the coroutine takes the raycast feedback branch.
    /// </summary>
    public override bool Use(RaycastHit target)
    {
        if (isCTFCast)
            return false;
        if (isUseBaseProps)
            return base.Use(target);

        if (currentUseProp == null)
        {
            if (!inReHold && (allowUseProps.value & (1 << target.transform.gameObject.layer)) != 0)
            {
                Feedback(UseResult.NoProp);
            }
            return false;
        }

        UseResult result = Check(currentUseProp, target);
        if (result != UseResult.Successful)
        {
            if (!currentUseProp.UseFeedback(result, transform, target))
            {
                Feedback(result);
            }
            return false;
        }
        else if (!currentUseProp.Check(transform, target))
        {
            return false;
        }

        isInitiative = true;
        targetPosition = currentUseProp.GetTargetPosition(target);
        if (Player != null && Player.BrBehavior != null)
        {
            isCTFCast = true;
            Player.BrBehavior.State = SynchronizationBehavior.BehaviourState.Cast;
            Player.transform.LookAt(new Vector3(targetPosition.x, Player.transform.position.y, targetPosition.z));
            this.Invoke("RmoveCTFCast", 1f);
        }
        if (isCoroutine != null)
        {
            StopCoroutine(isCoroutine);
        }
        isCoroutine = StartCoroutine(UseCurrentProp(target, Vector3.zero, 0, 0.2f));
        return true;
    }

    private IEnumerator UseCurrentProp(RaycastHit target, Vector3 pos, int layer, float time)
    {
        yield return new WaitForSeconds(time);
        // The prop is checked again because it may have been unloaded during the delay.
        if (currentUseProp != null)
        {
            CheckCurrentProp(currentUseProp);
            // A nonzero pos comes from the position Use. The Raycast path passes Vector3.zero and
            // reports through its hit.
            if (pos != Vector3.zero)
            {
                currentUseProp.UseFeedback(UseResult.Successful, this.transform, pos, layer);
            }
            else if (isInitiative)
            {
                currentUseProp.UseFeedback(UseResult.Successful, this.transform, target);
            }
            SetBehaviorSynchronization(SynchronizationBehavior.BehaviourState.CTFCast, targetPosition, targetTransform);
            AnimationCallBack();
        }
        else
        {
            Debug.LogWarning("CTFZenretecUseProps.UseCurrentProp---currentUseProp is null!");
        }
    }

    /// <summary>
    /// Called by name through Invoke, 1 s after a cast starts.
    /// </summary>
    private void RmoveCTFCast()
    {
        isCTFCast = false;
    }

    protected override UseResult Check(CalteNex.PropBase prop, Vector3 targetPositon, int layer)
    {
        if (prop == null || rolePropData == null)
            return UseResult.ErrorTarget;

        // Valid targets are layers 8 and 21, as judged by IsTargetIdentity.
        int mask = (1 << 8) | (1 << 21);

        // The checks run in order, identity then range then cooldown, so a wrong target reports
        // ErrorTarget even when it is also out of range.
        if (!IsTargetIdentity(mask, layer))
        {
            return UseResult.ErrorTarget;
        }

        if (!IsWithinDistance(transform.position, targetPositon, rolePropData.effective_distance))
        {
            return UseResult.OutRange;
        }
        // The role's cooldown passes through HandleHitIntervalTime before the CD test.
        if (IsCDing(int.Parse(prop.attribute.id), CharacterControl.Instance.HandleHitIntervalTime(RolePropCD), true))
        {
            return UseResult.InCD;
        }
        return UseResult.Successful;
    }

    public override IEnumerator ReHold(int itemID, float time)
    {
        // inReHold suppresses NoProp feedback while the prop is away. The item is re-equipped only
        // if nothing was equipped during the wait, and the flag clears one frame later.
        Unload(false);
        inReHold = true;
        yield return new WaitForSeconds(time);
        if (currentUseProp == null)
        {
            SetCurrentUseProp(itemID);
        }
        yield return 0;
        inReHold = false;
    }
}
