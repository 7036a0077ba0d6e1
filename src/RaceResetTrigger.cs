/*
 * Turns contact with an object on the "MyZenretec" layer into a reset request. The object's name
 * is parsed as a user id and passed to the static resetOutput delegate, on first contact and on
 * every physics step while contact lasts.
 */
using UnityEngine;
using UnityEngine.Events;

public class RaceResetTrigger : MonoBehaviour {
    public static UnityAction<int> resetOutput;

    void OnDestroy() {
        // Clears all subscribers, not only those added for this object.
        resetOutput = null;
    }

    public void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.layer == LayerMask.NameToLayer("MyZenretec")) {
            Debug.Log("Reset player!");
            if (null == resetOutput)
                return;
            int id = -1;
            if (int.TryParse(collision.transform.name, out id)) {
                resetOutput(id);
            }
        }
    }
    public void OnCollisionStay(Collision collision) {
        if (collision.gameObject.layer == LayerMask.NameToLayer("MyZenretec")) {
            Debug.Log("Reset player!");
            if (null == resetOutput)
                return;
            int id = -1;
            if (int.TryParse(collision.transform.name, out id)) {
                resetOutput(id);
            }
        }
    }
}
