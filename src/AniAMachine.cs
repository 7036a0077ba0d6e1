using UnityEngine;

/// <summary>
/// The animation state machine that a battle-royale avatar (ZenretecBrBehaviour) requires on its
/// object; the behaviour itself plays the states.
/// </summary>
public class AniAMachine : MonoBehaviour
{
}
