using UnityEngine;

namespace FenreLin.BattleRoyale
{
    /// <summary>Something the player's eyes can lock on to in battle royale, and what it is.</summary>
    public class BRLockTarget : MonoBehaviour
    {
        public BRLockTargetType type;
    }
}
