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
