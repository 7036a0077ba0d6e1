using UnityEngine;

/// <summary>The match's NPCs (the pirates), kept under the scene's root that registers them.</summary>
public class BRNPCSManager : SingletonBehaviour<BRNPCSManager>
{
    public Transform Root { get; private set; }

    public void Regist(Transform root)
    {
        Root = root;
        transform.SetParent(root, false);
    }
}
