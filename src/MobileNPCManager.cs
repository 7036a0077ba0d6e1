using UnityEngine;

/// <summary>
/// Holds the server-driven mobile NPCs of the 3D world (pirates, animals), each a child object.
/// </summary>
public class MobileNPCManager : MonoBehaviour
{
    public static MobileNPCManager main;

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
}
