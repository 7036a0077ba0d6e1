/*
 * Ties a drone to a player's movement sync. SyncOn registers a callback that packs the object's
 * position and rotation into an eight-float array, then sends a heartbeat at once and every second
 * after. SyncOff lands the drone and removes that callback. Update destroys the object once more
 * than five seconds pass without UpdateHeart, but only after the first UpdateHeart call.
 */
using UnityEngine;
using SynchronizationBehavior;

public class DroneSync : MonoBehaviour {

    /// <summary>
    /// -1 means no heartbeat yet, so Update never destroys the object before the first UpdateHeart.
    /// </summary>
    float lastHeartTime = -1;
    ZenretecPlayer zenretec;
    Drone drone;

    void Awake() {
        drone = GetComponent<Drone>();
    }

    public void SyncOn(ZenretecPlayer zenretec) {

        this.zenretec = zenretec;

        if (this.zenretec != null) {
            ZenretecMovement zenretecMovement = this.zenretec.GetComponent<ZenretecMovement>();
            zenretecMovement.SendData();
            zenretecMovement.SetAddData(SynchronizationBehavior.SpecialEvent.LocalPosition,
                (GameObject obj, object[] parameters) => {

                // Slot 0 is the constant 3, slot 1 is 0 when OpenFly is on and 1 otherwise, slots
                // 2–4 hold the position and slots 5–7 hold the Euler angles.
                var addData = new float[] {
                    3,
                    CharacterControl.Instance.OpenFly ? 0 : 1,
                    0f,
                    0f,
                    0f,
                    0f,
                    0f,
                    0f,
                };

                var pos = obj.transform.position;
                // Flooring keeps three decimals and rounds toward negative infinity. For example,
                // 1.23456 becomes 1.234 and -1.23456 becomes -1.235.
                addData[2] = Mathf.FloorToInt(pos.x * 1000) / 1000f;
                addData[3] = Mathf.FloorToInt(pos.y * 1000) / 1000f;
                addData[4] = Mathf.FloorToInt(pos.z * 1000) / 1000f;

                var eulerAngles = obj.transform.eulerAngles;
                addData[5] = Mathf.FloorToInt(eulerAngles.x * 1000) / 1000f;
                addData[6] = Mathf.FloorToInt(eulerAngles.y * 1000) / 1000f;
                addData[7] = Mathf.FloorToInt(eulerAngles.z * 1000) / 1000f;

                return addData;

            }, null, SynchronizationBehavior.BehaviourState.No);

        }

        // Calling once here avoids waiting for the one-second first delay of the repeat. When
        // zenretec is null, the repeat is still scheduled but sends nothing.
        CheckSync();

        InvokeRepeating("CheckSync", 1f, 1f);

    }

    public void SyncOff(DroneManager.WcDroneTaxiTakeOff data) {
        DroneManager.Instance.Landing(data);
        if (this.zenretec != null) {
            ZenretecMovement zenretecMovement = this.zenretec.GetComponent<ZenretecMovement>();
            zenretecMovement.CancelSpecialEvent(SynchronizationBehavior.SpecialEvent.LocalPosition);
            zenretecMovement.SendData();
            zenretecMovement.Reset();
        }
    }

    void CheckSync() {
        if (zenretec != null) {
            var data = new DroneManager.HostSyncData(DroneManager.HostSyncData.DataType.droneHeart);
            data.Add("userid", UserManager.current.ID);
            DroneManager.Instance.AddOtherSync(data);
        }
    }

    /// <summary>
    /// Each call pushes back the five-second deadline checked in Update.
    /// </summary>
    public void UpdateHeart() {
        lastHeartTime = Time.realtimeSinceStartup;
    }

    private void Update() {
        // Real time is used, so the timeout ignores Time.timeScale.
        if (lastHeartTime > 0 && Time.realtimeSinceStartup - lastHeartTime > 5) {
            Destroy(gameObject);
        }
    }

}
