using System;
using System.Collections.Generic;
using CustomData.Map;
using IxreDex;
using SocktProtocol.WcNpcControl;
using UnityEngine;

/// <summary>
/// Holds the server-driven mobile NPCs of the 3D world (pirates, animals), each a child object
/// named after its id: created, walked, controlled and killed as the server says, and the killed
/// ones that will come back.
/// </summary>
public class MobileNPCManager : MonoBehaviour
{
    public static MobileNPCManager main;

    /// <summary>The killed NPCs that will come back, by id: the chunk they come back in.</summary>
    public readonly Dictionary<int, WorldPos> resurrections = new Dictionary<int, WorldPos>();

    void Awake()
    {
        main = this;
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>Removes every mobile NPC.</summary>
    public void Clear()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            GameObject npc = transform.GetChild(i).gameObject;
            npc.transform.SetParent(null);
            Destroy(npc);
        }
    }

    public GameObject GetMobileNPC(int id)
    {
        Transform npc = transform.Find(id.ToString());
        return npc == null ? null : npc.gameObject;
    }

    /// <summary>Creates the NPCs that are not here yet, where the server says they stand; their walks come from the server.</summary>
    public void AddMobileNPCs(List<CreateNPC> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (CreateNPC data in list)
        {
            if (data == null || GetMobileNPC(data.id) != null)
            {
                continue;
            }
            resurrections.Remove(data.id);
            GameObject npc = new GameObject(data.id.ToString(), typeof(CharacterController), typeof(MobileNPCMovement));
            npc.layer = LayerMask.NameToLayer(data.type <= MobileNPCType.Pirate4 ? "Pirate" : "NPC");
            npc.transform.SetParent(transform);
            if (data.pos != null && data.pos.Length >= 3)
            {
                npc.transform.position = new Vector3(data.pos[0], data.pos[1], data.pos[2]);
            }
            MobileNPCController controller = npc.AddComponent<MobileNPCController>();
            controller.info = data;
            controller.openMoveAI = false;
            Debug.Log("[MobileNPCManager.AddMobileNPCs] " + data.type + " " + data.id + " at " + npc.transform.position);
        }
    }

    public void MobileNPCMove(int id, List<float[]> path)
    {
        GameObject npc = GetMobileNPC(id);
        if (npc != null)
        {
            Debug.Log("[MobileNPCManager.MobileNPCMove] " + id + ": " + path.Count + " points");
            npc.GetComponent<MobileNPCMovement>().SetPath(path);
        }
    }

    /// <summary>Removes an NPC; with cancelControl this client gives up its control to the server.</summary>
    public void DestroyMobileNPC(int id, bool cancelControl)
    {
        GameObject npc = GetMobileNPC(id);
        if (npc == null)
        {
            return;
        }
        MobileNPCMovement movement = npc.GetComponent<MobileNPCMovement>();
        if (cancelControl && movement != null && movement.isControl)
        {
            SocketManager.Instance.SendNetworkMessage(new RequestCancelControlClass { cmd = "WcNpcControl.cancelControl", npc_ids = new List<int> { id } });
        }
        npc.transform.SetParent(null);
        Destroy(npc);
    }

    /// <summary>The kill of an NPC that the handler has removed already; nothing else in the code acts on it: logged.</summary>
    public void OnNPCBeKilled(int id)
    {
        Debug.Log("[MobileNPCManager.OnNPCBeKilled] " + id);
    }

    /// <summary>A killed NPC will come back in a chunk.</summary>
    public void WaitingResurrection(int id, MobileNPCType type, WorldPos chunkPos, int modelId)
    {
        Debug.Log("[MobileNPCManager.WaitingResurrection] " + type + " " + id + " in " + chunkPos);
        resurrections[id] = chunkPos;
    }

    public void CancelControl(int id)
    {
        SetControl(id, false);
    }

    /// <summary>This client moves the NPC now and tells the server.</summary>
    public void DealHaveANPCControl(int id, int modelId)
    {
        SetControl(id, true);
    }

    void SetControl(int id, bool control)
    {
        GameObject npc = GetMobileNPC(id);
        if (npc != null)
        {
            Debug.Log("[MobileNPCManager] " + id + (control ? " controlled here" : " controlled by the server"));
            npc.GetComponent<MobileNPCMovement>().isControl = control;
        }
    }

    /// <summary>The NPCs' config is the built-in table of TerrainMobileNPC: it calls back at once.</summary>
    public void UpdateConfig(Action callback)
    {
        callback();
    }

    /// <summary>Asks the server for the NPCs of each area (it answers with WcNpcControl.createNpc1).</summary>
    public void AddRequests(WorldPos[] areas, int chunkSize)
    {
        foreach (WorldPos area in areas)
        {
            SocketManager.Instance.SendNetworkMessage(new Cmd("WcNpcControl.createNpc1", area));
        }
    }
}
