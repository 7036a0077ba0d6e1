using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of a quest list (prefab "Perfabs/UI/questItem"): the quest's title; a click hands the
/// quest to the callback.
/// </summary>
public class QuestItem : MonoBehaviour
{
    public Text title;
    public Button itemBtn;
    private QuestConfigData data;
    private Action<QuestConfigData> callBack;

    public void InitNormalItem(QuestConfigData questData, Action<QuestConfigData> CallBack, bool isShow)
    {
        data = questData;
        callBack = CallBack;
        gameObject.SetActive(isShow);
        if (title != null)
        {
            title.text = questData.title;
        }
        if (itemBtn != null)
        {
            itemBtn.onClick.RemoveAllListeners();
            itemBtn.onClick.AddListener(OnClickItem);
        }
    }

    private void OnClickItem()
    {
        if (callBack != null)
        {
            callBack(data);
        }
    }
}
