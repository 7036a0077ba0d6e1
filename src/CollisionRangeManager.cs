using UnityEngine;

/// <summary>
/// The avatar's capsule on foot (the vehicle table's "No"), given back when the avatar leaves what
/// shrank it; the hat or hair style it wears is named in the log.
/// </summary>
public class CollisionRangeManager : SingletonBehaviour<CollisionRangeManager>
{
    public void SetCharacterContorller(CharacterController cc, int style, bool isHat)
    {
        CalteNex.VehicleConfig onFoot;
        if (cc == null || Configuration.vehicleConfig == null || !Configuration.vehicleConfig.TryGetValue("No", out onFoot))
        {
            return;
        }
        cc.radius = onFoot.radius;
        cc.height = onFoot.height;
        cc.center = onFoot.GetCenter;
        Debug.Log("[CollisionRangeManager] on foot (" + (isHat ? "hat " : "hair ") + style + ")");
    }
}
