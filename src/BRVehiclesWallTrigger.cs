/*
 * When the local player touches this wall while riding, its box collider becomes solid for 0.1
 * seconds. It then turns back into a trigger and makes the player leave the vehicle.
 */
using SocktProtocol.BattleRoyale;
using UnityEngine;

public class BRVehiclesWallTrigger : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        ZenretecPlayer player = other.GetComponent<ZenretecPlayer>();

        if (player != null && player.Props.OnVehicle == true && player.Attribute.id == UserManager.current.ID)
        {
            isThisTrigger = false;
            Invoke("OnTriggerEnd", 0.1f);
        }
    }

    void OnTriggerEnd()
    {
        CancelInvoke("OnTriggerEnd");
        isThisTrigger = true;
    }

    /// <summary>
    /// Setting true also calls OnLeaveVehicle; setting false only makes the box solid.
    /// </summary>
    bool isThisTrigger
    {
        set
        {
            if (value)
            {
                BattleRoyalGameUI.main.OnLeaveVehicle();
            }

            BoxCollider bcol = GetComponent<BoxCollider>();

            if (bcol != null)
            {
                bcol.isTrigger = value;
            }
        }
    }
}
