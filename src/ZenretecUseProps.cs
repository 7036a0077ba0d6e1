using System;
using System.Collections;
using System.Collections.Generic;
using CalteNex;
using MelvaVo;
using SynchronizationBehavior;
using UnityEngine;

/// <summary>
/// The prop a player holds in the hand: loaded by PropFactory and put at the body's prop bone, and
/// used on a target (a point or a ray's hit) within the prop's role data: its target layers, its
/// range and its cooldown. A refused use answers with a tip (Feedback).
/// </summary>
public class ZenretecUseProps : ObjectUseProp
{
    public PropBase currentUseProp;

    /// <summary>The held prop's data for this mode (layers, range, energy, cooldown, hold offsets).</summary>
    public RolePropData rolePropData;

    /// <summary>The layers on which a use without a prop answers NoProp.</summary>
    public LayerMask allowUseProps = -1;

    protected RoleType role = RoleType.Body;
    protected bool isInitiative;
    protected Vector3 targetPosition;
    protected Transform targetTransform;
    protected Coroutine reHoldCoroutine;
    protected bool inReHold;

    /// <summary>The item id of the held prop (0 for none).</summary>
    public int CurrentItemID { get; protected set; }

    /// <summary>The last answer given to a refused use.</summary>
    public UseResult LastFeedback { get; private set; }

    private readonly Dictionary<int, float> lastUseTimes = new Dictionary<int, float>();

    public ZenretecPlayer Player
    {
        get { return GetComponent<ZenretecPlayer>(); }
    }

    /// <summary>The held prop's cooldown in seconds.</summary>
    protected float RolePropCD
    {
        get { return rolePropData == null ? 0 : rolePropData.cd; }
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>Drops the held prop.</summary>
    public void Unload(bool destroy)
    {
        if (currentUseProp != null)
        {
            AddByRemoveLODGroup(LODGroupType.UseProp, currentUseProp.transform, false, 0);
            if (destroy)
            {
                Destroy(currentUseProp.gameObject);
            }
        }
        currentUseProp = null;
    }

    /// <summary>Loads the item's prop into the hand; the callback tells whether it loaded.</summary>
    public void SetCurrentUseProp(ItemData item, Action<bool> callback)
    {
        PropFactory.AsynLoadPropResources(item, (GameObject obj) =>
        {
            if (obj == null)
            {
                if (callback != null)
                    callback(false);
                return;
            }
            Unload(true);
            PropBase prop = obj.GetComponent<PropBase>() ?? obj.AddComponent<PropBase>();
            prop.attribute = item;
            prop.propData = PropManager.Instance.GetPropData(item.id);
            bool held = Hold(prop);
            if (held)
            {
                int id;
                int.TryParse(item.id, out id);
                CurrentItemID = id;
            }
            else
            {
                Destroy(obj);
            }
            if (callback != null)
                callback(held);
        });
    }

    /// <summary>Loads the prop of the item id into the hand.</summary>
    public void SetCurrentUseProp(int itemID, Action<bool> callback = null)
    {
        SetCurrentUseProp(ItemManager.main.GetItemDataById(itemID.ToString()), callback);
    }

    /// <summary>Puts the prop in the hand (the body's prop bone, else the player).</summary>
    public virtual bool Hold(PropBase prop)
    {
        if (prop == null)
        {
            return false;
        }
        Transform hand = Player != null && Player.Body != null && Player.Body.prop != null ? Player.Body.prop : transform;
        prop.transform.SetParent(hand);
        prop.transform.localPosition = Vector3.zero;
        currentUseProp = prop;
        AddByRemoveLODGroup(LODGroupType.UseProp, prop.transform, true, 0);
        return true;
    }

    /// <summary>Uses the held prop at a point on the layer; false when it was refused.</summary>
    public virtual bool Use(Vector3 targetPosition, bool isInitiative = false, int layer = 0, Transform targetTransform = null)
    {
        if (currentUseProp == null)
        {
            if (!inReHold && isInitiative && (allowUseProps & (1 << layer)) != 0)
            {
                Feedback(UseResult.NoProp);
            }
            return false;
        }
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
            if (!currentUseProp.Check(transform, targetPosition, layer))
            {
                return false;
            }
        }
        this.isInitiative = isInitiative;
        this.targetPosition = targetPosition;
        this.targetTransform = targetTransform;
        CheckCurrentProp(currentUseProp);
        currentUseProp.UseFeedback(UseResult.Successful, transform, targetPosition, layer);
        SetBehaviorSynchronization(BehaviourState.Cast, targetPosition, targetTransform);
        AnimationCallBack();
        return true;
    }

    /// <summary>Uses the held prop on a target (at its position, on its layer).</summary>
    public virtual bool Use(Transform target, bool isInitiative = false, int layer = 0)
    {
        return Use(target.position, isInitiative, layer, target);
    }

    /// <summary>Uses the held prop on what the ray hit; false when it was refused.</summary>
    public virtual bool Use(RaycastHit target)
    {
        if (currentUseProp == null)
        {
            if (!inReHold && target.transform != null && (allowUseProps & (1 << target.transform.gameObject.layer)) != 0)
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
        if (!currentUseProp.Check(transform, target))
        {
            return false;
        }
        isInitiative = true;
        targetPosition = currentUseProp.GetTargetPosition(target);
        targetTransform = target.transform;
        CheckCurrentProp(currentUseProp);
        currentUseProp.UseFeedback(UseResult.Successful, transform, target);
        SetBehaviorSynchronization(BehaviourState.Cast, targetPosition, targetTransform);
        AnimationCallBack();
        return true;
    }

    /// <summary>After the use: the prop's effect on the target.</summary>
    public virtual void AnimationCallBack()
    {
        if (currentUseProp != null && rolePropData != null)
        {
            currentUseProp.PropFuction(isInitiative, transform, role, rolePropData.target_layer, rolePropData.ignore_layer, targetPosition, targetTransform);
        }
        targetTransform = null;
    }

    /// <summary>Whether the prop may be used at the point on the layer: target layer, range, cooldown.</summary>
    protected virtual UseResult Check(PropBase prop, Vector3 targetPositon, int layer)
    {
        if (prop == null || rolePropData == null)
        {
            return UseResult.DataError;
        }
        if (!IsTargetIdentity(rolePropData.target_layer, layer))
        {
            return UseResult.ErrorTarget;
        }
        if (!IsWithinDistance(transform.position, targetPositon, rolePropData.effective_distance))
        {
            return UseResult.OutRange;
        }
        int id;
        int.TryParse(prop.attribute.id, out id);
        if (IsCDing(id, CharacterControl.Instance.HandleHitIntervalTime(RolePropCD), true))
        {
            return UseResult.InCD;
        }
        return UseResult.Successful;
    }

    /// <summary>Whether the prop may be used on what the ray hit: its layer must be a target layer, then as at a point.</summary>
    protected virtual UseResult Check(PropBase prop, RaycastHit target)
    {
        if (prop == null || rolePropData == null)
        {
            return UseResult.DataError;
        }
        if (target.transform == null || !IsTargetIdentity(rolePropData.target_layer, target.transform.gameObject.layer))
        {
            return UseResult.ErrorTarget;
        }
        return Check(prop, target.point, target.transform.gameObject.layer);
    }

    /// <summary>Drops the prop, waits, then takes the same item again if nothing else was taken.</summary>
    public virtual IEnumerator ReHold(int itemID, float time)
    {
        Unload(false);
        inReHold = true;
        yield return new WaitForSeconds(time);
        if (currentUseProp == null)
        {
            SetCurrentUseProp(itemID);
        }
        inReHold = false;
    }

    /// <summary>Tells the player why a use was refused (language panel "ZenretecUseProps", key the result).</summary>
    protected void Feedback(UseResult result)
    {
        LastFeedback = result;
        PopupEx.ShowTips(this, LanguageManager.Instance.GetLanguageValue("ZenretecUseProps", result.ToString()), StringType.warning);
    }

    /// <summary>
    /// Whether the item is in its cooldown; when not and record is set, the use starts a new
    /// cooldown.
    /// </summary>
    protected bool IsCDing(int itemID, float cd, bool record)
    {
        float last;
        if (lastUseTimes.TryGetValue(itemID, out last) && Time.time - last < cd)
        {
            return true;
        }
        if (record)
        {
            lastUseTimes[itemID] = Time.time;
        }
        return false;
    }

    /// <summary>Sends the player's state with the use's target point (the local player only).</summary>
    protected void SetBehaviorSynchronization(BehaviourState state, Vector3 position, Transform target)
    {
        ZenretecMovement movement = GetComponent<ZenretecMovement>();
        if (movement == null)
        {
            return;
        }
        movement.SetAddData(SpecialEvent.ParameterBehaviour, (GameObject obj, object[] parameters) => new float[] { position.x, position.y, position.z }, null, state);
        movement.SendData();
        movement.CancelSpecialEvent(SpecialEvent.ParameterBehaviour);
    }

    /// <summary>Forgets a held prop that has been destroyed meanwhile.</summary>
    protected void CheckCurrentProp(PropBase prop)
    {
        if (prop == null)
        {
            currentUseProp = null;
        }
    }

    protected bool IsTargetIdentity(int mask, int layer)
    {
        return (mask & (1 << layer)) != 0;
    }

    protected bool IsWithinDistance(Vector3 from, Vector3 to, float distance)
    {
        return Vector3.Distance(from, to) <= distance;
    }
}
