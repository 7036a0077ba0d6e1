/*
 * Serializable container for per-frame input: a raycast hit, touch, joystick, pinch and scroll
 * deltas, and key flags.
 */
using System;
using UnityEngine;
[Serializable]
public class InputData
{
    public RaycastHit hitRaycast;
    public Vector2 touchDelta;
    public Vector2 joystickDelta;
    public float pinchDelta;
    public float scrollWheelDelta;
    public bool ShiftPress;
    public bool Jump;
    public int jumpY = 3;
}
