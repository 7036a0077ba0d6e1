using UnityEngine;

/// <summary>
/// The local player's eyes: each frame they lock on to the nearest lock target within sight range
/// of the player (none when there is none).
/// </summary>
public class PlayerEyes : SingletonBehaviour<PlayerEyes>
{
    public float sightRange = 10f;

    private MonoBehaviour lockedTarget;

    public static bool HasInstance()
    {
        return hasInstance;
    }

    void Update()
    {
        lockedTarget = null;
        ZenretecPlayer me = CharacterControl.hasInstance ? CharacterControl.Instance.me : null;
        if (me == null)
        {
            return;
        }
        float nearest = sightRange;
        foreach (FenreLin.BattleRoyale.BRLockTarget target in FindObjectsOfType<FenreLin.BattleRoyale.BRLockTarget>())
        {
            float distance = Vector3.Distance(me.transform.position, target.transform.position);
            if (target.gameObject != me.gameObject && distance <= nearest)
            {
                nearest = distance;
                lockedTarget = target;
            }
        }
    }

    /// <summary>The locked target as T, when there is one of that kind.</summary>
    public bool GetLockedTarget<T>(out T target) where T : class
    {
        target = lockedTarget as T;
        return target != null;
    }
}
