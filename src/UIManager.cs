using System;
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
    private readonly Dictionary<string, UnityEngine.Object> prefabs = new Dictionary<string, UnityEngine.Object>();
    public Sprite defaultIcon;

    /// <summary>An icon sprite under Resources "Icons/".</summary>
    public Sprite GetIcon(string path)
    {
        return ResourceManager.Load<Sprite>("Icons/" + path);
    }

    /// <summary>A component of the canvas layer, added where the layer has none.</summary>
    public T GetCanvas<T>(string layerName) where T : Component
    {
        GameObject layer = GetCanvasGo(layerName);
        return layer.GetComponent<T>() ?? layer.AddComponent<T>();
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

    public GameObject LoadPlane(PanelEnum panel)
    {
        return LoadPlane(panel, LayerEnum.CentreLayer, false);
    }

    public GameObject LoadPlane(PanelEnum panel, LayerEnum layer, bool bReLoadCanvas)
    {
        return LoadPlane(panel, layer.ToString(), bReLoadCanvas);
    }

    public GameObject LoadPlane(PanelEnum panel, string layerName, bool bReLoadCanvas = false)
    {
        return LoadPlane("Panel/" + panel, layerName, bReLoadCanvas);
    }

    /// <summary>
    /// Loads a plane (the prefab's path under "Perfabs/UI/") onto its layer once; with
    /// bReLoadCanvas a plane already loaded is replaced by a new one. The plane is registered
    /// before it wakes, so its own Awake can find its children through UIManager.
    /// </summary>
    public GameObject LoadPlane(string path, string layerName, bool bReLoadCanvas)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject plane = GetPlaneGameObject(name);
        if (plane != null && bReLoadCanvas)
        {
            DestroyPlane(name, true);
            plane = null;
        }
        if (plane == null)
        {
            GameObject prefab = ResourceManager.Load<GameObject>(prefabPath + path);
            if (prefab == null)
            {
                return null;
            }
            GameObject holder = new GameObject("Loading");
            holder.SetActive(false);
            plane = Instantiate(prefab, holder.transform);
            plane.name = name;
            planes[name] = plane;
            plane.transform.SetParent(GetCanvasGo(layerName).transform, false);
            Destroy(holder);
        }
        return plane;
    }

    /// <summary>Registers an object loaded on its own (the keyboard's layer) as the plane of that name.</summary>
    public void AddPlane(string planeName, GameObject plane)
    {
        planes[planeName] = plane;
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

    public void DestroyPlane(PanelEnum panel, bool immediate = false)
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

    /// <summary>A component of a child of a loaded plane; null when either is missing.</summary>
    public T GetObject<T>(PanelEnum panel, string childName) where T : Component
    {
        return GetObject<T>(panel.ToString(), childName);
    }

    public T GetObject<T>(string planeName, string childName) where T : Component
    {
        GameObject go = GetGameObject(planeName, childName);
        return go == null ? null : go.GetComponent<T>();
    }

    public void SetActive(PanelEnum panel, string childName, bool active)
    {
        GameObject go = GetGameObject(panel, childName);
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    /// <summary>Calls the function with the child on its UI event, in place of what the listener bound there before.</summary>
    public void AddMEvt(PanelEnum panel, string childName, object listener, UIEventType type, ButtonEvent function)
    {
        UIManagerLuaEx.AddMEvt(this, panel.ToString(), childName, listener, type, function);
    }

    public void AddMEvt(string planeName, string childName, object listener, UIEventType type, ButtonEvent function)
    {
        UIManagerLuaEx.AddMEvt(this, planeName, childName, listener, type, function);
    }

    public void Txt(PanelEnum panel, string childName, string txt)
    {
        UIManagerEx.Txt(this, panel, childName, txt);
    }

    /// <summary>The plane's ZenretecPlane; with showIfNotActive a hidden plane is shown first.</summary>
    public ZenretecPlane GetPlane(string name, bool showIfNotActive)
    {
        GameObject plane = GetPlaneGameObject(name);
        if (plane == null)
        {
            return null;
        }
        if (showIfNotActive && !plane.activeSelf)
        {
            plane.SetActive(true);
        }
        return plane.GetComponent<ZenretecPlane>();
    }

    /// <summary>The plane's component of type T, or null when the plane is not loaded.</summary>
    public T GetPlane<T>(string name) where T : Component
    {
        GameObject plane = GetPlaneGameObject(name);
        return plane == null ? null : plane.GetComponent<T>();
    }

    public Transform GetPlaneTransform(string planeName)
    {
        GameObject plane = GetPlaneGameObject(planeName);
        return plane == null ? null : plane.transform;
    }

    public RectTransform GetPlaneRectTransform(string planeName)
    {
        return GetPlaneTransform(planeName) as RectTransform;
    }

    public List<string> GetAllCanvasKeys()
    {
        return new List<string>(layers.Keys);
    }

    /// <summary>Loads the canvas prefab "Perfabs/UI/Canvas/&lt;name&gt;" under father once; false when there is no such prefab.</summary>
    public bool LoadCanvas(string name, Transform father)
    {
        GameObject canvas;
        if (layers.TryGetValue(name, out canvas) && canvas != null)
        {
            return true;
        }
        GameObject prefab = GetPrefab(prefabPath + "Canvas/" + name) as GameObject;
        if (prefab == null)
        {
            Debug.LogWarning("[UIManager.LoadCanvas] no canvas " + name);
            return false;
        }
        canvas = Instantiate(prefab, father);
        canvas.name = name;
        layers[name] = canvas;
        return true;
    }

    /// <summary>Destroys a canvas with the planes on it; with destroyCache the cached prefabs go too.</summary>
    public void DestroyCanvas(string canvasName, bool destroyCache)
    {
        GameObject canvas;
        if (layers.TryGetValue(canvasName, out canvas))
        {
            layers.Remove(canvasName);
            if (canvas != null)
            {
                foreach (KeyValuePair<string, GameObject> plane in new List<KeyValuePair<string, GameObject>>(planes))
                {
                    if (plane.Value == null || plane.Value.transform.IsChildOf(canvas.transform))
                    {
                        planes.Remove(plane.Key);
                    }
                }
                Destroy(canvas);
            }
        }
        if (destroyCache)
        {
            prefabs.Clear();
        }
    }

    public void RemoveAllPanel()
    {
        foreach (GameObject plane in planes.Values)
        {
            if (plane != null)
            {
                Destroy(plane);
            }
        }
        planes.Clear();
    }

    /// <summary>Instantiates the prefab at a Resources path under the canvas holdParent; false when there is no prefab.</summary>
    public bool LoadGameObject(string name, string holdParent)
    {
        return LoadGameObject(name, GetCanvasGo(holdParent).transform) != null;
    }

    /// <summary>Instantiates the prefab at a Resources path under holdPanel; null when there is no prefab.</summary>
    public GameObject LoadGameObject(string name, Transform holdPanel)
    {
        GameObject prefab = GetPrefab(name) as GameObject;
        if (prefab == null)
        {
            Debug.LogWarning("[UIManager.LoadGameObject] no prefab " + name);
            return null;
        }
        GameObject go = Instantiate(prefab, holdPanel);
        go.name = prefab.name;
        return go;
    }

    /// <summary>The prefab at a Resources path, loaded once.</summary>
    public UnityEngine.Object GetPrefab(string name)
    {
        UnityEngine.Object prefab;
        if (!prefabs.TryGetValue(name, out prefab) || prefab == null)
        {
            prefab = ResourceManager.Load<GameObject>(name);
            if (prefab != null)
            {
                prefabs[name] = prefab;
            }
        }
        return prefab;
    }

    public new void OnDestroy()
    {
        planes.Clear();
        layers.Clear();
        prefabs.Clear();
        base.OnDestroy();
    }

    /// <summary>Calls evt with the button's object on its clicks, while the owner go lives.</summary>
    public static void BindButtonEvent(MonoBehaviour go, ZenretecButton btn, ButtonEvent evt)
    {
        if (btn == null || evt == null)
        {
            return;
        }
        btn.onClick.AddListener(() =>
        {
            if (!Destroyed(go))
            {
                evt(btn.gameObject);
            }
        });
    }

    public static void BindTransParentButtonEvent(TransparentButton button, TransparentButton.ButtonEvent action)
    {
        if (button == null || action == null)
        {
            return;
        }
        button.onClick.AddListener(() => action(button.gameObject));
    }

    /// <summary>Calls action with the new state and the toggle's object when the toggle changes.</summary>
    public static void BindToggleEvent(ZenretecToggle button, Action<bool, GameObject> action)
    {
        if (button == null || action == null)
        {
            return;
        }
        button.onValueChanged.AddListener(isOn => action(isOn, button.gameObject));
    }

    /// <summary>Calls evt with the button's object on its clicks, while the owner go lives.</summary>
    public static void BindButtonMessage(MonoBehaviour go, Button btn, ZenretecButtonMessage.ButtonEvent evt)
    {
        if (btn == null || evt == null)
        {
            return;
        }
        btn.onClick.AddListener(() =>
        {
            if (!Destroyed(go))
            {
                evt(btn.gameObject);
            }
        });
    }

    private static bool Destroyed(MonoBehaviour owner)
    {
        return !ReferenceEquals(owner, null) && owner == null;
    }

    /// <summary>Runs action when the clicked go is outside the plane root (a click beside the plane closes it).</summary>
    public static void CheckClosePlane(Transform root, GameObject go, Action action)
    {
        if (!FindGameObject(root, go) && action != null)
        {
            action();
        }
    }

    /// <summary>Whether go is parent or one of its children at any depth.</summary>
    public static bool FindGameObject(Transform parent, GameObject go)
    {
        return parent != null && go != null && go.transform.IsChildOf(parent);
    }

    /// <summary>A world position as a point in the space of the UI object trans.</summary>
    public static Vector3 WorldToUIPoint(Transform trans, Vector3 worldPos)
    {
        Vector3 uiPos = SpaceWorldPositionToUIWorldPosition(Camera.main == null ? null : Camera.main.transform, worldPos);
        return trans == null ? uiPos : trans.InverseTransformPoint(uiPos);
    }

    /// <summary>Where a world position seen by modelCamera lies on the screen-space UI.</summary>
    public static Vector3 SpaceWorldPositionToUIWorldPosition(Transform modelCamera, Vector3 worldPos)
    {
        Camera camera = modelCamera == null ? null : modelCamera.GetComponent<Camera>();
        if (camera == null)
        {
            return worldPos;
        }
        Vector3 screen = camera.WorldToScreenPoint(worldPos);
        return new Vector3(screen.x, screen.y, 0f);
    }

    /// <summary>Where a world position seen by the main camera lies on the canvas (its camera's plane for a camera canvas).</summary>
    public static Vector3 SpaceWorldPositionToUIWorldPosition(Canvas canvas, Vector3 modelPos)
    {
        Vector3 screen = SpaceWorldPositionToUIWorldPosition(Camera.main == null ? null : Camera.main.transform, modelPos);
        if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay || canvas.worldCamera == null)
        {
            return screen;
        }
        return canvas.worldCamera.ScreenToWorldPoint(new Vector3(screen.x, screen.y, canvas.planeDistance));
    }
}
