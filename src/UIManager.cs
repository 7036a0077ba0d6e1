using System.Collections.Generic;
using FenreLin.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the UI planes (prefabs "Perfabs/UI/Panel/&lt;name&gt;") onto their canvas layer, finds
/// their children by name and wires their events.
/// </summary>
public class UIManager : SingletonBehaviour<UIManager>
{
    private const string prefabPath = "Perfabs/UI/";
    private readonly Dictionary<string, GameObject> planes = new Dictionary<string, GameObject>();
    private readonly Dictionary<string, GameObject> layers = new Dictionary<string, GameObject>();
    public Sprite defaultIcon;

    /// <summary>An icon sprite under Resources "Icons/".</summary>
    public Sprite GetIcon(string path)
    {
        return ResourceManager.Load<Sprite>("Icons/" + path);
    }

    public GameObject GetCanvasGo(string layerName)
    {
        GameObject layer;
        if (!layers.TryGetValue(layerName, out layer) || layer == null)
        {
            layer = GameObject.Find(layerName) ?? new GameObject(layerName);
            layers[layerName] = layer;
        }
        return layer;
    }

    public GameObject LoadPlane(PanelEnum panel, LayerEnum layer, bool active)
    {
        return LoadPlane(panel, layer.ToString(), active);
    }

    public GameObject LoadPlane(PanelEnum panel, string layerName, bool active)
    {
        return LoadPlane("Panel/" + panel, layerName, active);
    }

    /// <summary>Loads a plane once (the prefab's path under "Perfabs/UI/"); a plane already loaded is returned and shown or hidden.</summary>
    public GameObject LoadPlane(string path, string layerName, bool active)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject plane = GetPlaneGameObject(name);
        if (plane == null)
        {
            GameObject prefab = ResourceManager.Load<GameObject>(prefabPath + path);
            if (prefab == null)
            {
                return null;
            }
            plane = Instantiate(prefab, GetCanvasGo(layerName).transform);
            plane.name = name;
            planes[name] = plane;
        }
        plane.SetActive(active);
        return plane;
    }

    public GameObject GetPlaneGameObject(string planeName)
    {
        GameObject plane;
        if (planes.TryGetValue(planeName, out plane) && plane == null)
        {
            planes.Remove(planeName);
        }
        return plane;
    }

    public void DestroyPlane(string planeName, bool immediate)
    {
        GameObject plane = GetPlaneGameObject(planeName);
        if (plane != null)
        {
            planes.Remove(planeName);
            if (immediate)
            {
                DestroyImmediate(plane);
            }
            else
            {
                Destroy(plane);
            }
        }
    }

    public void DestroyPlane(PanelEnum panel, bool immediate)
    {
        DestroyPlane(panel.ToString(), immediate);
    }

    public void SetActivePanel(string planeName, bool active)
    {
        GameObject plane = GetPlaneGameObject(planeName);
        if (plane != null)
        {
            plane.SetActive(active);
        }
    }

    public bool ActiveSelfPanel(string planeName)
    {
        GameObject plane = GetPlaneGameObject(planeName);
        return plane != null && plane.activeSelf;
    }

    /// <summary>A child of a loaded plane, found by name at any depth.</summary>
    public GameObject GetGameObject(PanelEnum panel, string childName)
    {
        return GetGameObject(panel.ToString(), childName);
    }

    /// <summary>"Plane.Child": a child of a loaded plane.</summary>
    public GameObject GetGameObject(string path)
    {
        int dot = path.IndexOf('.');
        return dot < 0 ? GetPlaneGameObject(path) : GetGameObject(path.Substring(0, dot), path.Substring(dot + 1));
    }

    public GameObject GetGameObject(string planeName, string childName)
    {
        GameObject plane = GetPlaneGameObject(planeName);
        Transform child = plane == null ? null : FindChild(plane.transform, childName);
        return child == null ? null : child.gameObject;
    }

    private static Transform FindChild(Transform parent, string childName)
    {
        foreach (Transform child in parent)
        {
            if (child.name == childName)
            {
                return child;
            }
            Transform found = FindChild(child, childName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public void SetActive(PanelEnum panel, string childName, bool active)
    {
        GameObject go = GetGameObject(panel, childName);
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    /// <summary>Calls the function with the child when the user clicks it.</summary>
    public void AddMEvt(PanelEnum panel, string childName, object listener, UIEventType type, ButtonEvent function)
    {
        GameObject go = GetGameObject(panel, childName);
        if (go == null)
        {
            Debug.LogWarning("[UIManager.AddMEvt] no " + childName + " in " + panel);
            return;
        }
        Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
        if (type == UIEventType.mouseClick)
        {
            button.onClick.AddListener(() => function(go));
        }
    }
}
