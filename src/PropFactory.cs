using System;
using MelvaVo;
using UnityEngine;

/// <summary>
/// Makes the models of props and vehicles from their prefabs: "Models/Vehicles/&lt;Kind&gt;_&lt;level&gt;"
/// for a vehicle, "Models/Props/&lt;Kind&gt;" for another prop, and a vehicle's lower details as
/// "&lt;name&gt;_LOD1" and "&lt;name&gt;_LOD2".
/// </summary>
public static class PropFactory
{
    public static string GetPropPath(ItemData item)
    {
        if (item.GetItemType() == ItemType.Vehicle)
        {
            return "Models/Vehicles/" + item.kind + "_" + item.level;
        }
        return "Models/Props/" + item.kind;
    }

    /// <summary>Calls back with a new copy of the item's model, or null when there is none.</summary>
    public static void AsynLoadPropResources(ItemData item, Action<GameObject> callback)
    {
        GameObject prefab = item.IsNull ? null : ResourceManager.Load<GameObject>(GetPropPath(item));
        GameObject obj = prefab == null ? null : UnityEngine.Object.Instantiate(prefab);
        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>The vehicle's model of a lower detail (lod "LOD1", "LOD2") under the vehicle, or null.</summary>
    public static Transform LoadVehicleLODProp(Transform vehicle, ItemData item, string lod)
    {
        GameObject prefab = ResourceManager.Load<GameObject>(GetPropPath(item) + "_" + lod);
        if (prefab == null)
        {
            return null;
        }
        GameObject obj = UnityEngine.Object.Instantiate(prefab);
        obj.transform.SetParent(vehicle);
        obj.transform.localPosition = Vector3.zero;
        return obj.transform;
    }

    /// <summary>Tints the vehicle's model (every renderer under it) with the item's colour.</summary>
    public static void ChangeTextureColor(Transform model, ItemKind kind, ItemColor color, int level)
    {
        if (RGBColor.RGBColorDic.Count <= 0)
        {
            RGBColor.Init();
        }
        Color rgb;
        if (model == null || !RGBColor.RGBColorDic.TryGetValue(color.ToString(), out rgb))
        {
            return;
        }
        foreach (Renderer renderer in model.GetComponentsInChildren<Renderer>())
        {
            renderer.material.color = rgb;
        }
    }

    /// <summary>Gives the prop's model the texture of its colour ("Textures/Props/&lt;Kind&gt;_&lt;Color&gt;").</summary>
    public static void ChangeTexture(GameObject model, ItemKind kind, ItemColor color, int level)
    {
        Texture2D texture = ResourceManager.Load<Texture2D>("Textures/Props/" + kind + "_" + color);
        if (model == null || texture == null)
        {
            return;
        }
        foreach (Renderer renderer in model.GetComponentsInChildren<Renderer>())
        {
            renderer.material.mainTexture = texture;
        }
    }
}
