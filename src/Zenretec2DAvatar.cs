using System;
using CharacterSpace;
using UnityEngine;
using ZenretecPlayerSpace;

/// <summary>An avatar shown on a 2D screen: the model under this object takes a role's look.</summary>
public class Zenretec2DAvatar : MonoBehaviour
{
    public RoleAttribute attribute;

    /// <summary>Gives the model the role's look; callback(true) once it has it.</summary>
    public void SetZenretecAvatar(RoleAttribute role, bool showBody, Action<bool> callback, bool isMe)
    {
        attribute = role;
        ZenretecBody body = GetComponentInChildren<ZenretecBody>(true);
        if (body != null && role != null)
        {
            body.gameObject.SetActive(showBody);
            body.Initialize(role);
        }
        if (callback != null)
        {
            callback(body != null && role != null);
        }
    }

    public void SetGameObjectLayer(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
    }
}
