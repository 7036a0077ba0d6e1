using UnityEngine;

/// <summary>The local player's energy in the battle royale match (0 to maxEnergy); using a prop spends it.</summary>
public class EnergyManager : SingletonBehaviour<EnergyManager>
{
    public int maxEnergy = 100;
    public int energy = 100;

    /// <summary>Adds num (a negative num spends), kept within 0 and maxEnergy.</summary>
    public void RequestAddEnergy(int num)
    {
        energy = Mathf.Clamp(energy + num, 0, maxEnergy);
        Debug.Log("[EnergyManager.RequestAddEnergy] " + num + ": " + energy);
    }
}
