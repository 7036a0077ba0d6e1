/*
 * A supply pickup that sends an AddSupplyBuff request when the local player's collider enters its
 * trigger. Touching it does not remove it; it is destroyed when CTFGameManager reports a supply
 * with the same number eaten, or when life_time runs out. InitSupplyChest must be called to set
 * its data and start time.
 */
using UnityEngine;

public class CTFSupplyChest : MonoBehaviour
{
    private CTFGameSpace.CTFCommanderSupply myBuffSupply;
    private float bornTime = 0;

    void Awake()
    {
        // Subscribed here and removed in OnDestroy, so a destroyed chest stops receiving the
        // static event.
        CTFGameManager.someOneEatSupplyOutput += OnSupplyBeDestroyed;
    }

    // Update is called once per frame
    void Update()
    {
        // Uses unscaled real time: born at 100 with life_time 30, the chest is destroyed on the
        // first frame after 130.
        if (myBuffSupply != null && Time.realtimeSinceStartup - bornTime > myBuffSupply.life_time)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("MyZenretec"))
        {
            // 主动吃到
            if (myBuffSupply != null)
            {
                WDebug.Log("Send WcCTFBuffState.newAddBuff:extra:" + myBuffSupply.extra + "___number:" + myBuffSupply.number);
                SocketManager.Instance.SendNetworkMessage(new CTFGameSpace.AddSupplyBuff(myBuffSupply.extra, CTFGameManager.GameID, myBuffSupply.number));
            }
        }
    }

    private void OnDestroy()
    {
        CTFGameManager.someOneEatSupplyOutput -= OnSupplyBeDestroyed;
        myBuffSupply = null;
    }

    public void InitSupplyChest(CTFGameSpace.CTFCommanderSupply supply)
    {
        this.myBuffSupply = supply;
        bornTime = Time.realtimeSinceStartup;
    }

    private void OnSupplyBeDestroyed(CTFGameSpace.CTFCommanderSupply supply)
    {
        // 外界确认我点被吃了
        if (supply != null && myBuffSupply != null && supply.number == myBuffSupply.number)
        {
            Destroy(this.gameObject);
        }
    }
}
