using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quest property panel (Perfabs/UI/Panel/QuestPropertyPanel): the quest in data, its name and
/// each of its conditions with the progress made, and a close button; fromPanel is the panel it was
/// opened from.
/// </summary>
public class QuestPropertyProcess : MonoBehaviour
{
    public enum FromPanle
    {
        ReceiveQuestPanel,
        QuestSystemPlane
    }

    public static QuestConfigData data;
    public static FromPanle fromPanel;

    public Text questName;
    public Text conditions;
    public Button closeBtn;

    void Start()
    {
        questName.text = data.title;
        string text = "";
        for (int i = 0; data.conditions != null && i < data.conditions.Length; i++)
        {
            QuestTarget condition = data.conditions[i];
            text += (QuestTargetType)condition.target_type + " " + data.StatusData.GetConditions(i) + "/" + condition.target_amount + "\n";
        }
        conditions.text = text.TrimEnd('\n');
        closeBtn.onClick.AddListener(() => UIManager.Instance.DestroyPlane(PanelEnum.QuestPropertyPanel));
    }
}
