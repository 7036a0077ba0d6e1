/*
 * A closable window that lists quests. InitQuestBranchPlane spawns one item prefab per quest under
 * questContent, connects each item's callback to a Quest_Item_change event broadcast, and then
 * hides the loading indicator. The close button destroys the panel through UIManager.
 */
using UnityEngine;
using QuestEnum;
using FenreLin.UI;

public class QuestBranchProcessPanel : Window
{
    public ZenretecButtonPlus closeBtn;
    public GameObject loadingObj;
    public Transform questContent;

    protected override void OnDestroy()
    {
        closeBtn = null;
        loadingObj = null;
        questContent = null;
        base.OnDestroy();
    }

    protected override void Start()
    {
        UIManager.BindButtonEvent(this, closeBtn, OnClosePlane);
    }

    void OnClosePlane(GameObject obj)
    {
        UIManager.Instance.DestroyPlane(PanelEnum.BranchQuestProcessPanel);
    }

    private void Update()
    {
    }

    public void InitQuestBranchPlane(System.Collections.Generic.List<QuestConfigData> dataList)
    {
        // A null list returns early and leaves the loading indicator showing.
        if (dataList == null)
        {
            return;
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            var item = UIManager.Instance.LoadGameObject("Perfabs/UI/questItem", questContent);
            if (item != null)
            {
                // Each item's name gets a three-digit index, so i = 7 gives questItem007.
                item.name = "questItem" + i.ToString("d3");
                var questItem = item.GetComponent<QuestItem>();
                if (questItem != null)
                {
                    // Items whose prefab fails to load or lacks a QuestItem component are skipped
                    // without stopping the loop.
                    questItem.InitNormalItem(dataList[i], QuestCallBackData, true);
                }
            }
        }
        loadingObj.gameObject.SetActive(false);
    }

    private void QuestCallBackData(QuestConfigData obj)
    {
        EventDispatcher.Instance.DispatchEvent("Quest_Item_change", obj);
    }
}
