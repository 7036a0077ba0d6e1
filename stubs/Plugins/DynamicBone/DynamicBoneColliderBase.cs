// Stands in for the Dynamic Bone asset's collider base: the direction, centre and bound a collider
// is set with, and the collision test that each collider kind gives.
using UnityEngine;

public class DynamicBoneColliderBase : MonoBehaviour
{
    public enum Direction
    {
        X, Y, Z
    }

    public Direction m_Direction = Direction.Y;

    public Vector3 m_Center = Vector3.zero;

    public enum Bound
    {
        Outside,
        Inside
    }

    public Bound m_Bound = Bound.Outside;

    /// <summary>Moves the particle out of the collider; true when it was inside.</summary>
    public virtual bool Collide(ref Vector3 particlePosition, float particleRadius)
    {
        return false;
    }
}
