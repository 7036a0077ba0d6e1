using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

[AddComponentMenu("Dynamic Bone/Dynamic Bone Plane Collider")]
public class DynamicBonePlaneCollider : DynamicBoneColliderBase
{
    private void OnValidate()
    {
    }

    public override bool Collide(ref Vector3 particlePosition, float particleRadius)
    {
        Vector3 planeNormal = Vector3.up;
        switch (m_Direction)
        {
            case Direction.X: planeNormal = transform.right; break;
            case Direction.Y: planeNormal = transform.up; break;
            case Direction.Z: planeNormal = transform.forward; break;
        }
        Vector3 planePoint = transform.TransformPoint(m_Center);

        Plane plane = new Plane(planeNormal, planePoint);
        float distance = plane.GetDistanceToPoint(particlePosition);

        if (m_Bound == Bound.Outside)
        {
            if (distance < 0.0f)
            {
                particlePosition = particlePosition - planeNormal * distance;
                return true;
            }
        }
        else
        {
            if (distance > 0.0f)
            {
                particlePosition = particlePosition - planeNormal * distance;
                return true;
            }
        }
        return false;
    }

    private void OnDrawGizmosSelected()
    {
        if (!enabled)
            return;

        if (m_Bound == Bound.Outside)
            Gizmos.color = Color.yellow;
        else
            Gizmos.color = Color.magenta;

        Vector3 planeNormal = Vector3.up;
        switch (m_Direction)
        {
            case Direction.X: planeNormal = transform.right; break;
            case Direction.Y: planeNormal = transform.up; break;
            case Direction.Z: planeNormal = transform.forward; break;
        }
        Vector3 planePoint = transform.TransformPoint(m_Center);
        Gizmos.DrawLine(planePoint, planePoint + planeNormal);
    }
}
