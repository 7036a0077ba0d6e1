using System.Collections.Generic;
using SynchronizationBehavior;
using UnityEngine;

/// <summary>
/// What the player's state sync carries beside the state: the data each special event adds, asked
/// for each time the state is sent.
/// </summary>
public class StatusCapture : MonoBehaviour
{
    protected readonly Dictionary<SpecialEvent, GetAddedData> addedData = new Dictionary<SpecialEvent, GetAddedData>();

    public void SetAddData(SpecialEvent specialEvent, GetAddedData getAddedData)
    {
        addedData[specialEvent] = getAddedData;
    }

    public void CancelSpecialEvent(SpecialEvent specialEvent)
    {
        addedData.Remove(specialEvent);
    }

    /// <summary>The data of each special event, in the events' order: [event, count, data...] for each.</summary>
    public float[] GetAddedData()
    {
        List<float> data = new List<float>();
        foreach (KeyValuePair<SpecialEvent, GetAddedData> pair in addedData)
        {
            float[] added = pair.Value == null ? null : pair.Value(gameObject, null);
            data.Add((float)pair.Key);
            data.Add(added == null ? 0 : added.Length);
            if (added != null)
            {
                data.AddRange(added);
            }
        }
        return data.ToArray();
    }
}
