using UnityEngine;

/// <summary>
/// The trigger put on an NPC that a quest sends the player to (target 50017).
/// </summary>
public class FinOtherQuestNPCTigger : MonoBehaviour
{
    public int questId;
    public int targetIndex;

    public void InitTiggerData(QuestConfigData data, int index)
    {
        questId = data.id;
        targetIndex = index;
    }
}
