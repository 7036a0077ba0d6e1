using UnityEngine;

/// <summary>The camera of the UI: whether the parachute's control shows on it.</summary>
public class UICamera : SingletonBehaviour<UICamera>
{
    public bool parachuteState;

    public void SetParachuteState(bool state)
    {
        parachuteState = state;
    }
}
