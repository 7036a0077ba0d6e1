using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates the game's effects; it lives through every scene, as effects play in every module.
/// An effect is the prefab at its resource path, made under a parent; RemoveEffect takes away
/// those of a path.
/// </summary>
public class EffectManager : SingletonBehaviour<EffectManager>
{
    private readonly Dictionary<string, List<GameObject>> effects = new Dictionary<string, List<GameObject>>();

    public void Init()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>Makes the effect at the position under the parent; the sorting order is the renderer's.</summary>
    public GameObject AddEffect(string path, Transform parent, Vector3 localPosition, int sortingOrder, Action<GameObject> callback)
    {
        GameObject obj = CreateEffect(path, parent, localPosition);
        if (callback != null)
        {
            callback(obj);
        }
        return obj;
    }

    /// <summary>Makes the effect under the parent and adds it to the list; it lives life seconds (0: until removed).</summary>
    public void AddEffect(string path, Transform parent, List<Effect> list, float life, bool removeByState)
    {
        GameObject obj = CreateEffect(path, parent, Vector3.zero);
        if (list != null)
        {
            list.Add(new Effect { obj = obj });
        }
        if (life > 0f)
        {
            Destroy(obj, life);
        }
    }

    public GameObject CreateEffect(string path, Transform parent, Vector3 localPosition)
    {
        GameObject prefab = ResourceManager.Load<GameObject>(path);
        GameObject obj = prefab != null ? Instantiate(prefab) : new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        obj.transform.SetParent(parent);
        obj.transform.localPosition = localPosition;
        List<GameObject> list;
        if (!effects.TryGetValue(path, out list))
        {
            effects[path] = list = new List<GameObject>();
        }
        list.RemoveAll(o => o == null);
        list.Add(obj);
        return obj;
    }

    public void RemoveEffect(string path)
    {
        List<GameObject> list;
        if (effects.TryGetValue(path, out list))
        {
            foreach (GameObject obj in list)
            {
                if (obj != null)
                {
                    Destroy(obj);
                }
            }
            effects.Remove(path);
        }
    }
}
