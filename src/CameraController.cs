using UnityEngine;

/// <summary>
/// The camera rig of the 3D world: it stands on its target (a point or an object to follow) and
/// turns to the rotation it is given.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController main;

    public Camera m_Camera;

    /// <summary>How fast a smooth move closes the gap, per second.</summary>
    public float smoothSpeed = 5f;

    private Transform targetTransform;
    private Vector3 targetPosition;
    private bool smooth;

    void Awake()
    {
        main = this;
        targetPosition = transform.position;
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    void LateUpdate()
    {
        if (targetTransform != null)
        {
            targetPosition = targetTransform.position;
        }
        transform.position = smooth ? Vector3.Lerp(transform.position, targetPosition, Mathf.Clamp01(smoothSpeed * Time.deltaTime)) : targetPosition;
    }

    /// <summary>Moves to a point; without smooth it is there at once.</summary>
    public void SetTarget(Vector3 position, bool smooth)
    {
        targetTransform = null;
        targetPosition = position;
        this.smooth = smooth;
        if (!smooth)
        {
            transform.position = position;
        }
    }

    /// <summary>Follows an object; without smooth it is on it at once.</summary>
    public void SetTarget(Transform target, bool smooth)
    {
        SetTarget(target == null ? transform.position : target.position, smooth);
        targetTransform = target;
    }

    public void Rotation(Vector3 eulerAngles)
    {
        transform.eulerAngles = eulerAngles;
    }
}
