using UnityEngine;

/// <summary>
/// The power NPC's quest target (50004), as QuestReceiveProcess hands it on.
/// </summary>
public class QuestPowerCheck : MonoBehaviour
{
    public static QuestTarget data { get; private set; }
    public static int quest_id;
    public static int targetIndex;

    public static void SetData(QuestTarget data_, int id = 0, int index = -1)
    {
        data = data_;
        quest_id = id;
        targetIndex = index;
    }
}
