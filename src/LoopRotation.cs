/*
 * Spins this object about its local Z axis every frame.
 */
using UnityEngine;

public class LoopRotation : MonoBehaviour
{
    /// <summary>
    /// Degrees per second; negative values reverse the spin.
    /// </summary>
    public float speed = 1f;

    void Update()
    {
        transform.localEulerAngles += new Vector3(0, 0, speed * Time.deltaTime);
    }
}
