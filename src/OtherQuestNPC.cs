using UnityEngine;

/// <summary>
/// The NPCs that other quests send the player to, found by name in the scene.
/// </summary>
public static class OtherQuestNPC
{
    public static GameObject GetNpcModel(string name)
    {
        return string.IsNullOrEmpty(name) ? null : GameObject.Find(name);
    }
}
