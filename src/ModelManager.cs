using System.Collections.Generic;
using SocktProtocol.WcBuildingUpgrade;
using UnityEngine;

/// <summary>
/// The world's models (buildings, stalls), each a child object named after its model id, and the
/// building upgrades under way. InitState is the state of their loading; -1 means they have to be
/// loaded anew, as after joining the world.
/// </summary>
public class ModelManager : MonoBehaviour
{
    /// <summary>The upgrades under way, by the id of their animation.</summary>
    public class Upgrades
    {
        public readonly Dictionary<int, UpgradeInfo> progress = new Dictionary<int, UpgradeInfo>();

        public void SetUpgradeProgress(UpgradeInfo info)
        {
            progress[info.animation_id] = info;
        }

        public void DeleteUpgrade(int animationId)
        {
            progress.Remove(animationId);
        }
    }

    public static ModelManager main;

    /// <summary>The data of the models placed from the server's data, by model id.</summary>
    private readonly Dictionary<string, SocktProtocol.WcWorldChunk.ModelData> modelData = new Dictionary<string, SocktProtocol.WcWorldChunk.ModelData>();

    public static readonly Upgrades upgrade = new Upgrades();

    public static int InitState { get; private set; } = -1;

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

    public static void ResetInitState(int state)
    {
        InitState = state;
    }

    public GameObject GetModel(int id)
    {
        Transform model = transform.Find(id.ToString());
        return model == null ? null : model.gameObject;
    }

    /// <summary>Places the models that are not here yet.</summary>
    public void AddModels(int[] ids)
    {
        foreach (int id in ids)
        {
            if (GetModel(id) == null)
            {
                new GameObject(id.ToString()).transform.SetParent(transform);
            }
        }
    }

    /// <summary>
    /// Places a model the server describes: an object named after its id (a copy of the prefab
    /// Models/Buildings/&lt;name&gt; when there is one), where it stands.
    /// </summary>
    public void AddModel(SocktProtocol.WcWorldChunk.ModelData data)
    {
        modelData[data.id.ToString()] = data;
        GameObject prefab = data.name == null ? null : Resources.Load<GameObject>(World.modelPath + "Buildings/" + data.name);
        if (prefab != null && GetModel(data.id) == null)
        {
            GameObject go = Instantiate(prefab);
            go.name = data.id.ToString();
            go.transform.SetParent(transform);
        }
        AddModels(new[] { data.id });
        Transform model = GetModel(data.id).transform;
        if (data.pos != null && data.pos.Length == 3)
        {
            model.position = new Vector3(data.pos[0], data.pos[1], data.pos[2]);
        }
        if (data.euler != null && data.euler.Length == 3)
        {
            model.eulerAngles = new Vector3(data.euler[0], data.euler[1], data.euler[2]);
        }
        Debug.Log("[ModelManager.AddModel] " + data.id + " " + data.building_type + " at " + model.position);
    }

    public void DestroyModel(int id)
    {
        modelData.Remove(id.ToString());
        DestroyModels(new[] { id });
    }

    /// <summary>The server's data of the model of that name (its id), or null.</summary>
    public SocktProtocol.WcWorldChunk.ModelData GetModelData(string name)
    {
        SocktProtocol.WcWorldChunk.ModelData data;
        modelData.TryGetValue(name, out data);
        return data;
    }

    public void DestroyModels(int[] ids)
    {
        foreach (int id in ids)
        {
            GameObject model = GetModel(id);
            if (model != null)
            {
                model.transform.SetParent(null);
                Destroy(model);
            }
        }
    }
}
