using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skills' cooldowns that the screens show: when each prop's cooldown ends (game time).
/// </summary>
public static class SkillCDFactory
{
    private static readonly Dictionary<int, float> cdEnds = new Dictionary<int, float>();

    /// <summary>Starts the cooldown of cd seconds of the prop id.</summary>
    public static void CreateCd(float cd, int id)
    {
        cdEnds[id] = Time.time + cd;
        Debug.Log("[SkillCDFactory.CreateCd] " + id + " for " + cd + " s");
    }
}
