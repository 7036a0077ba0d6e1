using UnityEngine;

namespace QuestCheck
{
    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindPropsNPCTigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindPuzzleNPCTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindRceNPCTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindSeedStoreNPCTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindStallTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindStoreNPCTigger : MonoBehaviour
    {
        public int modleID;
    }
}
