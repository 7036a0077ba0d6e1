using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A holder of props: the level-of-detail slots that the held prop and the ridden vehicle fill
/// (index 0 the full model, then the lower details).
/// </summary>
public class ObjectUseProp : MonoBehaviour
{
    public enum LODGroupType
    {
        UseProp,
        BR_Vehicle
    }

    protected readonly Dictionary<LODGroupType, Transform[]> lodGroups = new Dictionary<LODGroupType, Transform[]>();

    /// <summary>Puts the model in (add) or takes it out of the slot of the group.</summary>
    public void AddByRemoveLODGroup(LODGroupType type, Transform model, bool add, int index = 0)
    {
        Transform[] slots;
        if (!lodGroups.TryGetValue(type, out slots))
        {
            lodGroups[type] = slots = new Transform[3];
        }
        if (index < 0 || index >= slots.Length)
        {
            return;
        }
        if (add)
        {
            slots[index] = model;
        }
        else if (slots[index] == model || slots[index] == null)
        {
            slots[index] = null;
        }
    }
}
