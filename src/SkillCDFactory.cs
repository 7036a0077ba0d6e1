using UnityEngine;

/// <summary>
/// The skills' cooldowns, for the screen that shows them. That screen is not in the code and the
/// props check their own cooldowns (ZenretecUseProps.IsCDing), so a started one is only logged.
/// </summary>
public static class SkillCDFactory
{
    /// <summary>Starts the cooldown of cd seconds of the prop id.</summary>
    public static void CreateCd(float cd, int id)
    {
        Debug.Log("[SkillCDFactory.CreateCd] " + id + " for " + cd + " s");
    }
}
