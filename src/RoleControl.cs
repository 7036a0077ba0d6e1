/*
 * Only the client whose user id equals onMaster moves the animal. SetAnimalMove sets a target, and
 * Update steps toward it and buffers a packed pose every frame. A batch goes to
 * AnimalMoveControl.instance.sendPath after 50 poses or on arrival. Other clients apply the
 * received poses through SetAnimalState.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A farm animal: on its master's client it walks to the point AnimalMoveControl picks and
/// queues its poses (x, y, z, euler ×1000, behaviour) for the others; elsewhere it takes the
/// poses it is sent.
/// </summary>
public class RoleControl : MonoBehaviour
{
    public float moveSpeed = 2f;

    /// <summary>The user id of the client that drives this animal.</summary>
    public int onMaster = -1;
    public NpcRoleBehavior behaviorState = NpcRoleBehavior.Idle;

    private int animalId;
    private Vector3 target;
    private readonly List<float[]> pathList = new List<float[]>();

    public void Initialize(int id)
    {
        animalId = id;
        behaviorState = NpcRoleBehavior.Idle;
    }

    public void SetAnimalState(float[] data)
    {
        // Dividing by 1000 undoes Update's packing, so 12345 becomes 12.345. data needs at least 7
        // elements.
        transform.position = new Vector3(data[0] / 1000, data[1] / 1000, data[2] / 1000);
        transform.eulerAngles = new Vector3(data[3] / 1000, data[4] / 1000, data[5] / 1000);
        behaviorState = (NpcRoleBehavior)(int)data[6];
    }

    public void SetAnimalMove(Vector3 pos)
    {
        target = pos;
        behaviorState = NpcRoleBehavior.Move;
        // Aiming at the target at the animal's own height turns it only around the vertical axis.
        transform.LookAt(new Vector3(pos.x, transform.position.y, pos.z));
    }

    void Update()
    {
        if (onMaster != UserManager.current.ID || behaviorState != NpcRoleBehavior.Move)
        {
            return;
        }
        Vector3 toTarget = target - transform.position;
        float step = moveSpeed * Time.deltaTime;
        // Snapping when the target is within one step avoids overshoot. It also sets Idle, which
        // flushes the batch below.
        if (toTarget.magnitude <= step)
        {
            transform.position = target;
            behaviorState = NpcRoleBehavior.Idle;
        }
        else
        {
            transform.position += toTarget.normalized * step;
        }
        float[] data = new float[7];
        // Truncating to int keeps thousandths. For example, x = 1.23456 is sent as 1234 and
        // arrives as 1.234.
        data[0] = (int)(transform.position.x * 1000);
        data[1] = (int)(transform.position.y * 1000);
        data[2] = (int)(transform.position.z * 1000);
        data[3] = (int)(transform.eulerAngles.x * 1000);
        data[4] = (int)(transform.eulerAngles.y * 1000);
        data[5] = (int)(transform.eulerAngles.z * 1000);
        data[6] = (int)behaviorState;
        pathList.Add(data);
        // The list is copied because pathList is cleared right after.
        if (pathList.Count >= 50 || behaviorState == NpcRoleBehavior.Idle)
        {
            AnimalMoveProtocol.AnimalMoveData newData = new AnimalMoveProtocol.AnimalMoveData();
            newData.model_id = animalId;
            // name must be World.modelPath followed by the model name, an underscore and a suffix.
            // Otherwise Substring throws.
            newData.model_name = name.Substring(World.modelPath.Length, name.LastIndexOf('_') - World.modelPath.Length);
            newData.pos_list = new List<float[]>(pathList);
            AnimalMoveControl.instance.sendPath.Add(newData);
            pathList.Clear();
        }
    }
}
