using System;
using UnityEngine;

/// <summary>ParabolaMove2's flight, asked with the callback before the end scale.</summary>
public class ParabolaMove : ParabolaMove2
{
    public void ParabolaProp(Vector3 target, float speed, Action callback, Vector3 scale)
    {
        ParabolaProp(target, speed, scale, callback);
    }
}
