using System;
using UnityEngine;

/// <summary>
/// The mine elevator's car: it knows whether the local player stands in it (its trigger), and
/// moves to its other end in moveTime seconds, carrying the player in it, then tells
/// MineElevatorEvent the flag it was started with.
/// </summary>
public class MineElevatorMove : MonoBehaviour
{
    public event Action<bool> MineElevatorEvent;

    public bool inElevator;
    /// <summary>How far the car goes down from its top (world units), and in how many seconds.</summary>
    public float depth = 20f;
    public float moveTime = 3f;

    private bool moving;
    private bool flag;
    private float time;
    private Vector3 from;
    private Vector3 to;

    public void StartElevatorMove(bool flag)
    {
        this.flag = flag;
        from = transform.localPosition;
        to = new Vector3(from.x, from.y < 0f ? 0f : -depth, from.z);
        time = 0f;
        moving = true;
    }

    void Update()
    {
        if (!moving)
        {
            return;
        }
        time += Time.deltaTime;
        Vector3 before = transform.position;
        transform.localPosition = Vector3.Lerp(from, to, Mathf.Clamp01(time / moveTime));
        if (inElevator && CharacterControl.hasInstance && CharacterControl.Instance.me != null)
        {
            CharacterControl.Instance.me.transform.position += transform.position - before;
        }
        if (time >= moveTime)
        {
            moving = false;
            Debug.Log("[MineElevatorMove] arrived at " + transform.localPosition.y);
            if (MineElevatorEvent != null)
            {
                MineElevatorEvent(flag);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsMe(other))
        {
            inElevator = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (IsMe(other))
        {
            inElevator = false;
        }
    }

    static bool IsMe(Collider other)
    {
        ZenretecPlayer player = other.transform.GetComponent<ZenretecPlayer>();
        return player != null && player.Attribute != null && UserManager.current != null && player.Attribute.id == UserManager.current.ID;
    }
}
