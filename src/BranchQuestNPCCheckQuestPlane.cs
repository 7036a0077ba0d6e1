using UnityEngine;
using UnityEngine.UI;

/// <summary>The panel that shows a branch quest's content (its title), to share it or check it.</summary>
public class BranchQuestNPCCheckQuestPlane : MonoBehaviour
{
    public Text title;
    public QuestConfigData questData;
    public bool isShare;

    public void InitQuestContent(QuestConfigData data, bool share)
    {
        questData = data;
        isShare = share;
        if (title != null && data != null)
        {
            title.text = data.title;
        }
        gameObject.SetActive(true);
    }
}
