using UnityEngine;

/// <summary>
/// A player's avatar in the 3D world, held by CharacterManager; its AudioSource plays the sounds
/// made at the player.
/// </summary>
public class ZenretecPlayer : MonoBehaviour
{
}
