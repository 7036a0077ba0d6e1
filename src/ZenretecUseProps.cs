using System;
using CalteNex;
using MelvaVo;
using UnityEngine;

/// <summary>
/// The prop a player holds in the hand: loaded by PropFactory and put at the body's prop bone.
/// </summary>
public class ZenretecUseProps : ObjectUseProp
{
    public PropBase currentUseProp;

    public ZenretecPlayer Player
    {
        get { return GetComponent<ZenretecPlayer>(); }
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
            Transform hand = Player != null && Player.Body != null && Player.Body.prop != null ? Player.Body.prop : transform;
            obj.transform.SetParent(hand);
            obj.transform.localPosition = Vector3.zero;
            currentUseProp = obj.GetComponent<PropBase>() ?? obj.AddComponent<PropBase>();
            currentUseProp.attribute = item;
            AddByRemoveLODGroup(LODGroupType.UseProp, obj.transform, true, 0);
            if (callback != null)
                callback(true);
        });
    }
}
