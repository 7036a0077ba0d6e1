using UnityEngine;

namespace Quest
{
    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindFarmTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindBarberShopTigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindBallonNPCTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindFireBalloonStandTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindFoodStoreNPCTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindMayorNPCTrigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindExplorerNPCTigger : MonoBehaviour
    {
        public int modleID;
    }

    /// <summary>
    /// The quest trigger on a building of the player's (modleID is the building's model id).
    /// </summary>
    public class FindMineTrigger : MonoBehaviour
    {
        public int modleID;
    }
}
