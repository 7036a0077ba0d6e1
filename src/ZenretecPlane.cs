using UnityEngine;

/// <summary>
/// The component on the root of a UI plane, which UIManager.GetPlane returns for the plane.
/// </summary>
public class ZenretecPlane : MonoBehaviour
{
}
