/*
 * Runs a water trigger volume for player colliders on three named layers, marking each one as in
 * or out of water, playing enter and exit sounds, and for the local user sending a swimming or
 * move action state. Each entering player's CharacterController goes into a list and is forced to
 * a fixed capsule shape. While the list has entries, a repeating call every 0.2 s puts that shape
 * back on any controller that has changed. On exit, CollisionRangeManager restores the
 * controller's shape, and the repeating call stops once the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BRWaterTrigger : MonoBehaviour {
    /// <summary>
    /// Water capsule shape applied to each tracked controller; InvokeRepeatingFun compares against
    /// these three values.
    /// </summary>
    private float ccRadius = 0.3f;
    private float ccHeight = 1.5f;
    private Vector3 ccCenter = new Vector3(0f, 0.77f, 0f);
    List<CharacterController> controllerList = new List<CharacterController>();
    /// <summary>
    /// Keeps a second InvokeRepeating schedule from starting; set when the schedule starts and
    /// cleared when it is cancelled.
    /// </summary>
    private bool isAddInvoke = false;

    void OnDestroy() {
        if (controllerList != null) {
            controllerList.Clear();
        }
    }

    /// <summary>
    /// Layers are matched by name; NameToLayer returns -1 for an unknown name, which no object's
    /// layer can equal.
    /// </summary>
    bool isTrigger(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("MyZenretec") ||
            other.gameObject.layer == LayerMask.NameToLayer("Zenretec") ||
            other.gameObject.layer == LayerMask.NameToLayer("Pirate")) {
            return true;
        }
        return false;
    }

    public void OnTriggerEnter(Collider other) {
        if (isTrigger(other)) {
            SetEnterOrExit(other, true);
        }
    }

    public void OnTriggerExit(Collider other) {
        if (isTrigger(other)) {
            SetEnterOrExit(other, false);
        }
    }

    /// <summary>
    /// Colliders without a ZenretecPlayer are ignored, and the schedule is then left as it was.
    /// </summary>
    void SetEnterOrExit(Collider other, bool isEnter) {
        var player = other.GetComponent<ZenretecPlayer>();
        if (player != null) {
            player.isWater = isEnter;
            player.BrBehavior.UpdataPlay3DSound(true);
            var cc = player.GetComponent<CharacterController>();
            if (isEnter) {
                // The Contains check keeps one entry per controller even if several colliders on
                // the same player fire enter.
                if (!controllerList.Contains(cc)) {
                    controllerList.Add(cc);
                }
                // Applies the shape at once instead of waiting for the first tick at 0.02 s.
                SetCharacterController(cc);
                PlaySound.Play3DSound(SoundURLConfig.Instance.WATER_JOIN, player.BrBehavior.audioSource, false);

                if (player.Attribute.id == UserManager.current.ID) {
                    EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.swimming);

                    if (player.Props.OnVehicle) {
                        CharacterControl.Instance.SetUseProp(default(MelvaVo.ItemData), null);
                    }
                }
            } else {
                controllerList.Remove(cc);
                // Passes hat_style when isHat is true, otherwise hair_style.
                CollisionRangeManager.Instance.SetCharacterContorller(cc, player.Attribute.isHat ? player.Attribute.hat_style : player.Attribute.hair_style, player.Attribute.isHat); 
                if (player.Attribute.id == UserManager.current.ID) {
                    EventDispatcher.Instance.DispatchEvent(CommonEventType.WOOGIPLAYER_ACTION_STATE, DrasaTro.PlayerActionState.move);
                }
                PlaySound.Play3DSound(SoundURLConfig.Instance.WATER_OUT, player.BrBehavior.audioSource, false);
            }

            // Follows the count after this change: with two swimmers, one leaving gives a count of
            // 1 and the schedule keeps running; the last leaving gives 0 and cancels it.
            if (controllerList.Count > 0) {
                if (!isAddInvoke) {
                    isAddInvoke = true;
                    InvokeRepeating("InvokeRepeatingFun", 0.02f, 0.2f);
                }
            } else {
                if (isAddInvoke) {
                    isAddInvoke = false;
                    CancelInvoke("InvokeRepeatingFun");
                }
            }
        }
    }

    void InvokeRepeatingFun() {
        foreach (var item in controllerList) {
            if (item != null) {
                if (item.radius != ccRadius || item.height != ccHeight || item.center != ccCenter) {
                    SetCharacterController(item);
                }
            } else {
                // A destroyed controller compares equal to null. Removing it inside foreach would
                // break the enumerator, so the loop stops, and at most one dead entry is dropped
                // per tick.
                controllerList.Remove(item);
                break;
            }
        }
    }

    void SetCharacterController(CharacterController _cc) {
        if (_cc != null) {
            _cc.radius = ccRadius;
            _cc.height = ccHeight;
            _cc.center = ccCenter;
        }
    }
}
