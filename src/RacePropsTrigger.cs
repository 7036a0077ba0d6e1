using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A power-up on the track: the local car (layer MyZenretec) that drives into it gets its props.
/// </summary>
public class RacePropsTrigger : MonoBehaviour
{
    public static UnityAction<RaceSpace.RaceProps> propsOutput;

    public RaceSpace.RaceProps props = new RaceSpace.RaceProps();

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.layer == LayerMask.NameToLayer("MyZenretec") && propsOutput != null)
        {
            propsOutput(props);
        }
    }
}
