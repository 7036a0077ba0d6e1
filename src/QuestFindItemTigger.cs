using UnityEngine;

/// <summary>
/// The trigger put at a place where a quest has the player find something (target_extra
/// "id_x_y_z"): it holds the quest and the condition it counts.
/// </summary>
public class QuestFindItemTigger : MonoBehaviour
{
    public int questId;
    public int targetIndex;
    public string itemId;
    public QuestTarget target;

    public void InitTiggerData(QuestConfigData data, int index, string id)
    {
        questId = data.id;
        targetIndex = index;
        itemId = id;
        target = data.conditions[index];
    }
}
