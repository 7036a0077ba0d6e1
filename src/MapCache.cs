using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pool of world models put aside (inactive) to be used again, by prefab path.
/// </summary>
public class MapCache : MonoBehaviour
{
    private static readonly Dictionary<string, Stack<GameObject>> cache = new Dictionary<string, Stack<GameObject>>();

    /// <summary>A pooled model of this path, or null when none is left.</summary>
    public static GameObject GetCacheGameobject(string path)
    {
        Stack<GameObject> models;
        while (cache.TryGetValue(path, out models) && models.Count > 0)
        {
            GameObject model = models.Pop();
            if (model != null)
            {
                return model;
            }
        }
        return null;
    }

    public static void AddCacheGameobject(string path, GameObject model)
    {
        Stack<GameObject> models;
        if (!cache.TryGetValue(path, out models))
        {
            models = new Stack<GameObject>();
            cache.Add(path, models);
        }
        models.Push(model);
    }
}
