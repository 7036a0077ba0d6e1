using UnityEngine;

/// <summary>
/// Marks an avatar's animator that ZenretecBrBehaviour has taken over (added once to each).
/// </summary>
public class ZenretecAnimator : MonoBehaviour
{
}
