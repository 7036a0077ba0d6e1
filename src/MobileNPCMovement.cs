using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks a mobile NPC along the path the server sends (one (x, y, z) per point). While this client
/// controls the NPC, it sends the NPC's position every second (WcNpcControl.npcMove1), unless an
/// administrator has forbidden the uploads for a while.
/// </summary>
public class MobileNPCMovement : MonoBehaviour
{
    private const float uploadInterval = 1f;

    public float speed = 2f;
    /// <summary>This client moves the NPC and tells the server.</summary>
    public bool isControl;

    private readonly Queue<Vector3> path = new Queue<Vector3>();
    private float forbiddenUntil;
    private float lastUpload;
    private Vector3 lastSent;

    public bool IsForbidden
    {
        get { return Time.realtimeSinceStartup < forbiddenUntil; }
    }

    public void SetPath(List<float[]> points)
    {
        path.Clear();
        foreach (float[] p in points)
        {
            if (p != null && p.Length >= 3)
            {
                path.Enqueue(new Vector3(p[0], p[1], p[2]));
            }
        }
    }

    /// <summary>No uploads for duration seconds.</summary>
    public void Forbidden(float duration)
    {
        Debug.Log("[MobileNPCMovement.Forbidden] " + name + " for " + duration + "s");
        forbiddenUntil = Time.realtimeSinceStartup + duration;
    }

    void Update()
    {
        if (path.Count > 0)
        {
            Vector3 toNext = path.Peek() - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = toNext.magnitude <= step ? path.Dequeue() : transform.position + toNext.normalized * step;
        }
        if (isControl && !IsForbidden && Time.realtimeSinceStartup - lastUpload >= uploadInterval && transform.position != lastSent)
        {
            NPCController npc = GetComponent<NPCController>();
            lastUpload = Time.realtimeSinceStartup;
            lastSent = transform.position;
            SocketManager.Instance.SendNetworkMessage(new SocktProtocol.WcNpcControl.Movement
            {
                cmd = "WcNpcControl.npcMove1",
                npc_id = npc == null || npc.info == null ? 0 : npc.info.id,
                data = new List<float[]> { new[] { lastSent.x, lastSent.y, lastSent.z } },
            });
        }
    }
}
