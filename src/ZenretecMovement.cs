using System.Collections.Generic;
using SocktProtocol.WcUserPos;
using SynchronizationBehavior;
using UnityEngine;

/// <summary>
/// Sends the player's state, position and angles (WcUserPos.move1) with the data that special
/// events add; a special event may also name the state it is sent with.
/// </summary>
public class ZenretecMovement : StatusCapture
{
    private readonly Dictionary<SpecialEvent, BehaviourState> eventStates = new Dictionary<SpecialEvent, BehaviourState>();

    public void SetAddData(SpecialEvent specialEvent, GetAddedData getAddedData, TriggerSpecialEvent trigger, BehaviourState state)
    {
        SetAddData(specialEvent, getAddedData);
        eventStates[specialEvent] = state;
    }

    public new void CancelSpecialEvent(SpecialEvent specialEvent)
    {
        base.CancelSpecialEvent(specialEvent);
        eventStates.Remove(specialEvent);
    }

    /// <summary>Sends the state now.</summary>
    public void SendData()
    {
        BehaviourState state = BehaviourState.Idle;
        ZenretecBehaviour behaviour = GetComponent<ZenretecBehaviour>();
        if (behaviour != null)
        {
            state = behaviour.State;
        }
        foreach (BehaviourState s in eventStates.Values)
        {
            if (s != BehaviourState.No)
            {
                state = s;
            }
        }
        Vector3 pos = transform.position, angles = transform.eulerAngles;
        List<float> data = new List<float> { (float)state, pos.x, pos.y, pos.z, angles.x, angles.y, angles.z };
        data.AddRange(GetAddedData());
        SocketManager.Instance.SendNetworkMessage(new Movement(data.ToArray()));
    }

    /// <summary>Drops every special event.</summary>
    public void Reset()
    {
        addedData.Clear();
        eventStates.Clear();
    }
}
