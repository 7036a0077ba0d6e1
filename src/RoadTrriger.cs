/*
 * Forwards checkpoint trigger hits. A collider on the "MyZenretec" layer advances RoadPointProcess
 * and raises wrongWayOutput. A collider on "MyZenretec" or "Zenretec" whose grandparent name
 * parses as an integer raises roadNodeOutput with this checkpoint and that number.
 */
using UnityEngine;
using UnityEngine.Events;

public class RoadTrriger : MonoBehaviour
{
    private int colliderLayer;

    /// <summary>
    /// Static, so every trigger shares it; destroying any one trigger clears both events for all of
    /// them.
    /// </summary>
    public static UnityAction<Transform, int> roadNodeOutput;

    public static UnityAction<Transform> wrongWayOutput;


    void OnDestroy()
    {
        roadNodeOutput = null;
        wrongWayOutput = null;
    }

    void Start()
    {
        colliderLayer = LayerMask.NameToLayer("MyZenretec");
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == colliderLayer)
            {
                RoadPointProcess.Instance.SetLastPoint(this.transform);
                //调用wrongWay事件
                wrongWayOutput?.Invoke(this.transform);
            }

		if (collider.gameObject.layer == LayerMask.NameToLayer("MyZenretec") || collider.gameObject.layer == LayerMask.NameToLayer("Zenretec"))
        {
            if (collider.transform.parent != null && collider.transform.parent.parent != null)
            {
                // Hits whose collider has no grandparent, or whose grandparent name is not a
                // number, raise nothing.
                if (int.TryParse(collider.transform.parent.parent.name, out int num))
                {
                    roadNodeOutput?.Invoke(this.transform, num);
                }
            }
        }
    }
}
