using UnityEngine;

/// <summary>
/// The "find it in a room" quest target (50003) that the room tips point to.
/// </summary>
public class FindQuestTrigger : MonoBehaviour
{
    public static QuestTarget data;
    public static int QuestID;
}
