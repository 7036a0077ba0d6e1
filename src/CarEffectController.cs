using System.Collections.Generic;
using UnityEngine;

/// <summary>The car effects that power-ups and the wheels show.</summary>
public enum CarBehaviour
{
    jumping,
    nitrogen,
    wheel_friction
}

/// <summary>Whether a car shows its wheel effects.</summary>
public class CarEffects : MonoBehaviour
{
    public bool canPlayEffect = true;
}

/// <summary>
/// Shows and stops the cars' effects: an effect is an object under the car (named by the user id),
/// from the effect's prefab under Effects/Car (a blank placeholder when it has none).
/// </summary>
public class CarEffectController : MonoBehaviour
{
    public static CarEffectController instance;

    /// <summary>The vehicles that have no nitrogen effect.</summary>
    public List<int> noNitrogenVehicles = new List<int>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void CreateVfxByPaths(CarBehaviour behaviour, bool isMine, string carName, bool loop, int vehicleId)
    {
        GameObject car = GameObject.Find(carName);
        if (car == null || car.transform.Find("VFX_" + behaviour) != null)
        {
            return;
        }
        GameObject prefab = Resources.Load<GameObject>("Effects/Car/" + behaviour);
        GameObject vfx = prefab != null ? Instantiate(prefab) : new GameObject();
        vfx.name = "VFX_" + behaviour;
        vfx.transform.SetParent(car.transform, false);
    }

    public bool CheckCarName(int vehicleId)
    {
        return noNitrogenVehicles.Contains(vehicleId);
    }

    public void StopVFX(CarBehaviour behaviour, bool isMine, string carName, int vehicleId)
    {
        GameObject car = GameObject.Find(carName);
        Transform vfx = car == null ? null : car.transform.Find("VFX_" + behaviour);
        if (vfx != null)
        {
            Destroy(vfx.gameObject);
        }
    }
}
