/*
 * Exposes the most recently awakened instance statically, cleared on destroy, so callers can move
 * and rescale its transform.
 */
using UnityEngine;

public class AirwallController : MonoBehaviour
{
    public static AirwallController main;

    private void Awake()
    {
        main = this;
    }

    private void OnDestroy()
    {
        main = null;
    }

    public void SetAirWall(Vector3 scale, Vector3 pos)
    {
        this.transform.position = pos;
        this.transform.localScale = scale;
    }
}
