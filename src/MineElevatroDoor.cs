using System;
using UnityEngine;

/// <summary>
/// The mine elevator's door: open at first; told to open, it opens and closes openTime seconds
/// later; MineElevatorDoorEvent hears each (true open, false closed).
/// </summary>
public class MineElevatroDoor : MonoBehaviour
{
    public event Action<bool> MineElevatorDoorEvent;

    public bool isOpen = true;
    public float openTime = 3f;

    public void OpenDoor()
    {
        isOpen = true;
        Debug.Log("[MineElevatroDoor] open");
        if (MineElevatorDoorEvent != null)
        {
            MineElevatorDoorEvent(true);
        }
        Invoke("CloseDoor", openTime);
    }

    void CloseDoor()
    {
        isOpen = false;
        Debug.Log("[MineElevatroDoor] closed");
        if (MineElevatorDoorEvent != null)
        {
            MineElevatorDoorEvent(false);
        }
    }
}
