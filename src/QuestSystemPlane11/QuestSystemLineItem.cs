/*
 * Drives one collapsible quest-line row in the quest panel. InitQuestLine stores the category, the
 * main/branch flag and the callbacks, then UpdateQuestLineItemData fills the header text and
 * rebuilds the child quest buttons under QuestContent from the main or branch quest managers. The
 * isShowFinish flag picks the list: the ongoing view shows startable and active quests, and the
 * finished view shows FINISHED ones. Rows react to two EventDispatcher events, one that highlights
 * the selected line and collapses the rest, and one that switches between the ongoing and finished
 * views. Clicking a quest button goes through OnClickQuestItem, which may send a main-quest accept
 * request and then passes a QuestItemObjectData to the panel callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using FenreLin.Event;
using FenreLin.Language;
using SocktProtocol.WcQuestSystem;

namespace QuestSystemPlane11
{
    /// <summary>
    /// 任务线Item
    /// </summary>
    public class QuestSystemLineItem : MonoBehaviour
    {
        /// <summary>
        /// 被选中的图标
        /// </summary>
        public GameObject selsetIcon;
        /// <summary>
        /// 任务线表示图标
        /// </summary>
        public Image icon;
        /// <summary>
        /// 任务总类描述
        /// </summary>
        public Text des;
        /// <summary>
        /// 任务线进度描述
        /// </summary>
        public Text progress;
        /// <summary>
        /// 任务线Content容器
        /// </summary>
        public GameObject QuestContent;
        /// <summary>
        /// Header button. Each click flips the expanded state (see Start), and the quest buttons
        /// are only rebuilt once InitQuestLine has supplied a line callback.
        /// </summary>
        public Button itemBtn;
        //任务item 预设
        public GameObject questItemPrefab;
        /// 所有主线剧情数据
        List<QuestConfigData> mainQuestData = new List<QuestConfigData>();
        /// 所有支线数据
        List<QuestConfigData> branchQuestData = new List<QuestConfigData>();
        /// 所有已完成任务数据
        List<QuestConfigData> finishQuestData = new List<QuestConfigData>();

        /// 任务线上创建出来的任务列表
        List<GameObject> questItemObjectList = new List<GameObject>();

        /// 点击任务回调函数
        Action<QuestItemObjectData> callBack;

        /// 点击任务上线回调函数
        Action<GameObject> lineCallBack;

        /// 主线为TURE支线为FALSE
        private bool questType;

        // 任务线上的任务是否显示
        private bool isShow;

        /// 任务线类型
        private int questLineType;

        /// <summary>
        /// Category passed to InitQuestLine. Its line_type selects which quests are fetched, and in
        /// the finished view it is matched against the toggle's selected data.
        /// </summary>
        private QuestCategoryData questCategory;

        /// 默认线路
        private bool iSdefault;

        /// 是否是完成任务
        private bool isShowFinish;

        //注册点击事件
        void Start()
        {
            // The selection marker stays hidden until a QUEST_SELECT_QUESTLINE event names this
            // row.
            selsetIcon.SetActive(false);
            // Both listeners are registered with this component as owner, so
            // RemoveAllEventListener(this) in OnDestroy can drop them together.
            EventDispatcher.Instance.AddEventListener(CommonEventType.QUEST_SELECT_QUESTLINE, this, OnSelectQuestLine);
            EventDispatcher.Instance.AddEventListener(CommonEventType.QUEST_CHANGE_TOGGLE_BUTTON, this, OnChangeToggleValue);

            // Each click flips isShow, so a collapsed row expands and rebuilds its quests, and an
            // expanded row collapses and destroys them.
            itemBtn.onClick.AddListener(() =>
            {
                //选中后显示任务列表，取消后隐藏任务列表
                isShow = !isShow;
                // The header sprite and the content visibility change on every click, even when no
                // line callback is set.
                SetShowQuestContent(isShow);
                // lineCallBack is only set by InitQuestLine, so before initialisation a click only
                // shows or hides the content and never rebuilds the list.
                if (lineCallBack != null)
                {
                    // The panel is told which header was clicked before the list is rebuilt from
                    // the current isShow value.
                    lineCallBack(itemBtn.gameObject);
                    //选择任务线更新任务列表数据显示
                    SetItemCreate(isShow);
                    //更新主线任务列表数据
                    CheckMainQuestLineData();
                }


            });
        }
        /// <summary>
        /// 更改进行中和已完成是更改任务显示
        /// </summary>
        /// <param name="info"></param>
        private void OnChangeToggleValue(EventMessage info)
        {
            // Any view switch first clears the selection marker on every row that receives the
            // event.
            selsetIcon.SetActive(false);
            // A direct cast, so event data of another type throws here. Null data stops before any
            // row changes state.
            SelectToggleData data = (SelectToggleData)info.Data;
            if (data == null)
            {
                return;
            }
            // Only two toggle names are handled. Any other name leaves the row with just its
            // marker hidden. Only the expanded state and the view flag change here: the item list
            // is rebuilt from the new view the next time the header expands it.
            switch (data.selectToggleName)
            {
                //进行中
                case "Toggle_MainQuest":
                    // Switching to the ongoing view clears the finished flag, so later rebuilds
                    // list startable and active quests.
                    if (isShowFinish)
                    {
                        isShowFinish = false;
                    }
                    // In the ongoing view only the row marked as default by InitQuestLine opens.
                    // Every other row collapses.
                    if (iSdefault)
                    {
                        SetShowQuestContent(true);
                    }
                    else
                    {
                        SetShowQuestContent(false);
                    }
                    break;
                //已完成
                case "Toggle_FinishQuest":
                    // Switching to the finished view sets the flag, so later rebuilds list
                    // FINISHED quests and fill the progress text.
                    if (!isShowFinish)
                    {
                        isShowFinish = true;
                    }
                    // Only the row whose category line_type equals the selected data's line_type
                    // expands. When no selection is attached, every row collapses.
                    if (data.selectData != null && data.selectData.line_type == questCategory.line_type)
                    {
                        SetShowQuestContent(true);
                    }
                    else
                    {
                        SetShowQuestContent(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// 任务线选中事件
        /// </summary>
        /// <param name="info"></param>
        private void OnSelectQuestLine(EventMessage info)
        {
            // Rows find out whether they are the target by comparing GameObject names, so rows
            // need distinct names for only one of them to highlight.
            if (info != null)
            {
                GameObject target = (GameObject)info.Data;
                if (target != null)
                {
                    if (this.gameObject.name == target.name)
                    {
                        // The chosen row only shows its marker. Its expanded state is left as the
                        // click handler set it.
                        selsetIcon.SetActive(true);
                    }
                    else
                    {
                        // Other rows reset isShow before collapsing, so their next header click
                        // expands them again.
                        isShow = false;
                        selsetIcon.SetActive(false);
                        SetShowQuestContent(false);
                    }
                }
            }
        }

        /// <summary>
        /// 检测主题任务的状态
        /// </summary>
        private void CheckMainQuestLineData()
        {
            //----主任务
            if (mainQuestData != null)
            {
                List<QuestConfigData> list = new List<QuestConfigData>();
                for (int i = 0; i < mainQuestData.Count; i++)
                {
                    // 获取任务状态数据
                    if (mainQuestData[i].StatusData != null)
                    {
                        list.Add(mainQuestData[i]);
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// 设置改变当前任务列表的图标
        /// </summary>
        /// <param name="value">展开状态</param>
        private void SetIcon(bool value)
        {
            // Sprite path made of the questUI folder prefix and a button name. Expanded rows show
            // Minus_btn and collapsed rows show Plus_btn.
            string iconPath = @"questUI/";
            //将当前显示状态的任务列表标记为ture
            if (value)
            {
                iconPath += "Minus_btn";
            }
            else
            {
                iconPath += "Plus_btn";
            }
            // The icon field holds the expand/collapse indicator, loaded through UIManager by
            // path.
            icon.sprite = UIManager.Instance.GetIcon(iconPath);
        }

        /// <summary>
        /// 设置改变当前任务列表的图标
        /// </summary>
        /// <param name="value">展开状态</param>
        private void SetShowQuestContent(bool value)
        {
            // isShow is kept in step with what is displayed, so the next header click toggles from
            // the visible state.
            isShow = value;
            SetIcon(value);
            QuestContent.SetActive(value);
        }

        /// <summary>
        /// 设置是否创建任务格子
        /// </summary>
        /// <param name="value"></param>
        private void SetItemCreate(bool value)
        {
            // Expanding rebuilds the list with the default arguments, so no guide tip is shown
            // after a header click. Collapsing destroys the buttons.
            if (value)
            {
                UpdateQuestLineItemData(questCategory);
            }
            else
            {
                DestoryQuestItem();
            }
        }

        /// <summary>
        /// 设置选择引导图片
        /// </summary>
        /// <param name="value">激活</param>
        /// <param name="choicTtem">引导时图片位置</param>
        /// <param name="tipsName">引导图片名称</param>
        private void SetChoiceTips(bool value, GameObject choicTtem, string tipsName)
        {
            // The tip object is looked up by name under the QuestSystemPlane panel. When either it
            // or the target item is missing, nothing happens.
            GameObject tips = UIManager.Instance.GetGameObject("QuestSystemPlane", tipsName);
            if (tips != null && choicTtem != null)
            {
                if (value)
                {
                    // Shown tips are placed 100 units below the item, offset by this row's own
                    // local y. For example, an item at y -50 in a row at y -200 puts the tip at
                    // -50 - 100 - 200 = -350.
                    tips.transform.localPosition = new Vector3(tips.transform.localPosition.x, choicTtem.transform.localPosition.y - 100 + (this.transform.localPosition.y), tips.transform.localPosition.z);
                }
                else
                {
                    // Otherwise the tip copies the item's y unchanged.
                    tips.transform.localPosition = new Vector3(tips.transform.localPosition.x, choicTtem.transform.localPosition.y, tips.transform.localPosition.z);
                }
                // The tip is activated in both branches. This method never hides it.
                tips.SetActive(true);
            }
        }

        //更具任务类型收集任务进行中的主线数据
        private void GetQusetDataByQuestLineType(int lineType)
        {
            if (mainQuestData != null)
            {
                // mainQuestData is cleared only once the manager exists. Without the manager the
                // previous contents remain.
                if (QuestMainManagement.Instance != null)
                {
                    mainQuestData.Clear();
                    List<QuestConfigData> temp = QuestMainManagement.Instance.GetMainQuestDataByType(lineType);
                    if (temp != null)
                    {
                        List<QuestConfigData> beginData = new List<QuestConfigData>();
                        List<QuestConfigData> progressData = new List<QuestConfigData>();

                        // Sorts quests into two buckets, startable and active, and keeps each
                        // bucket in source order.
                        for (int i = 0; i < temp.Count; i++)
                        {

                            //检查是否是好友任务
                            if (temp[i].freindId != 0)
                            {
                                // Quests that carry a nonzero freindId are left out of this list.
                                continue;
                            }

                            if (temp[i].StatusData == null)
                            {
                                continue;
                            }
                            //添加进行中的任务以及未接下的任务
                            if (temp[i].StatusData != null)
                            {
                                // Statuses not named in this switch, such as NONE, match no case
                                // and are dropped.
                                switch (temp[i].StatusData.status)
                                {
                                    //focus
                                    case QuestStatus.FINISHED:
                                        // Inside a switch inside a loop, continue moves on to the
                                        // next quest, so FINISHED quests are skipped.
                                        continue;
                                    //放在队首
                                    case QuestStatus.START:
                                        beginData.Add(temp[i]);
                                        break;
                                    //加任务队列尾部
                                    case QuestStatus.PROGRESS:
                                    // PROGRESS and OVER share one case, so quests in progress and
                                    // quests awaiting hand-in land in the same bucket.
                                    case QuestStatus.OVER:
                                        progressData.Add(temp[i]);
                                        break;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        // Startable quests go first, then in-progress and over quests, each group
                        // keeping its source order. Friend quests, quests with no status data and
                        // finished quests are left out.
                        mainQuestData.AddRange(beginData);
                        // Example: for source statuses [PROGRESS, START, OVER, START] the result
                        // is [START₁, START₂, PROGRESS, OVER].
                        mainQuestData.AddRange(progressData);
                    }
                }
            }
        }

        //更具任务类型收集完成状态的任务数据
        private void GetFinishQuestDataByQuestLineType(int lineType)
        {
            if (finishQuestData != null)
            {
                List<QuestConfigData> mainFinishData = new List<QuestConfigData>();
                List<QuestConfigData> branchFinishData = new List<QuestConfigData>();
                // The list is cleared before the manager checks, so a missing manager leaves it
                // empty rather than stale.
                finishQuestData.Clear();

                // questType true reads the main-quest manager and false reads the branch manager.
                // Only entries with status data and status FINISHED are kept.
                if (questType)
                {
                    if (QuestMainManagement.Instance != null)
                    {
                        List<QuestConfigData> temp = QuestMainManagement.Instance.GetMainQuestDataByType(lineType);
                        if (temp != null)
                        {
                            foreach (var item in temp)
                            {
                                if (item.StatusData != null)
                                {
                                    if (item.StatusData.status == QuestStatus.FINISHED)
                                    {
                                        mainFinishData.Add(item);
                                    }
                                }
                            }
                        }
                        finishQuestData.AddRange(mainFinishData);
                    }
                }
                else
                {
                    if (QuestBranchManagement.Instance != null)
                    {

                        List<QuestConfigData> temp = QuestBranchManagement.Instance.GetAllBranchQuestDataByType(lineType);
                        //筛选支线任务完成状态
                        if (temp != null)
                        {
                            foreach (var item in temp)
                            {
                                if (item.StatusData != null)
                                {
                                    if (item.StatusData.status == QuestStatus.FINISHED)
                                    {
                                        branchFinishData.Add(item);
                                    }
                                }
                            }
                        }

                        // Branch results come from GetAllBranchQuestDataByType, which is a
                        // different lookup from the ...Type1 call used for the ongoing branch
                        // list.
                        finishQuestData.AddRange(branchFinishData);
                    }
                }
            }
        }

        //检查是否接受当前任务
        private void CheckMainQuestData(QuestConfigData data)
        {
            // An accept request goes to the server only for main quests in START status. Other
            // statuses, and quests without status data, send nothing.
            if (data != null)
            {
                if (data.StatusData != null)
                {
                    if (QuestMainManagement.Instance != null)
                    {
                        //可接任务时向服务器领取
                        if (data.StatusData.status == QuestStatus.START)
                        {
                            QuestMainManagement.Instance.AcceptMainQuestToServer(data.id);
                        }
                    }
                }
            }
        }

        public void OnDestroy()
        {
            // Removes every listener registered with this component as owner, including both added
            // in Start.
            EventDispatcher.Instance.RemoveAllEventListener(this);
            //释放任务item预设
            this.icon = null;
            this.itemBtn = null;
            this.callBack = null;
            this.lineCallBack = null;
            this.questCategory = null;
            this.des = this.progress = null;
            // Scene references are dropped along with the data lists. The instantiated quest
            // buttons are not destroyed here, only removed from questItemObjectList.
            this.selsetIcon = this.QuestContent = this.questItemPrefab = null;
            //释放数据
            if (this.mainQuestData != null)
            {
                this.mainQuestData.Clear();
            }
            if (this.finishQuestData != null)
            {
                this.finishQuestData.Clear();
            }
            if (this.branchQuestData != null)
            {
                this.branchQuestData.Clear();
            }
            if (this.questItemObjectList != null)
            {
                this.questItemObjectList.Clear();
            }
        }

        /// <summary>
        /// 检测当前任务是否可接（优先支线）
        /// </summary>
        /// <param name="lineType"></param>
        private void GetBranchQuestLineDataBylineType(int lineType)
        {
            if (branchQuestData != null)
            {
                // Cleared first, so a missing manager returns with an empty branch list.
                branchQuestData.Clear();
                if (QuestBranchManagement.Instance == null)
                {
                    return;
                }
                // All branch quests of this line type are fetched, then narrowed to what
                // GetBranchQuestCanUesData returns, and that result is stored in order.
                var mData = QuestBranchManagement.Instance.GetAllBranchQuestDataByType1(lineType);
                if (mData != null)
                {
                    //检测是否任可接
                    var data = QuestBranchManagement.Instance.GetBranchQuestCanUesData(mData);
                    if (data != null)
                    {
                        branchQuestData.AddRange(data);
                    }
                }
            }
        }

        /// <summary>
        /// 更新任务线上数据
        /// </summary>
        /// <param name="data"></param>
        private void UpdateQuestLineItemData(QuestCategoryData data, bool isClick = false, bool needTips = false)
        {
            // Header text is the localized directory name for this line_type, trimmed to 25, with
            // the count appended after it. For example, three listed quests give "Name (3)".
            des.text = CommonTools.TrimTextSize(SetQuestDirectory(questType, data.line_type + ""), 25);
            // progress is blanked first and only filled in the finished view.
            progress.text = "";

            //任务未过滤时显示任务总数
            if (!isShowFinish)
            {
                // The main/branch flag picks the data source for the ongoing view. Each branch
                // refreshes its list and then rebuilds the buttons from it.
                if (questType)
                {
                    GetQusetDataByQuestLineType(data.line_type);
                    if (mainQuestData != null)
                    {
                        des.text += " (" + mainQuestData.Count + ")";
                        CreateQuestItem(mainQuestData, isClick, needTips);
                    }
                }
                else
                {
                    GetBranchQuestLineDataBylineType(data.line_type);
                    if (branchQuestData != null)
                    {
                        des.text += " (" + branchQuestData.Count + ")";
                        CreateQuestItem(branchQuestData, isClick, needTips);
                    }
                }
            }
            //任务过滤时显示已完成数量
            else
            {
                GetFinishQuestDataByQuestLineType(data.line_type);
                if (finishQuestData != null)
                {
                    // The finished view leaves the header without a count and instead shows the
                    // localized prefix followed by the finished count and a trailing space.
                    progress.text = this.Lang(PanelEnum.QuestSystemPlane, "9_have") + finishQuestData.Count + " ";
                    CreateQuestItem(finishQuestData, isClick, needTips);
                }
            }
        }

        /// <summary>
        /// 初始化任务线数据
        /// </summary>
        /// <param name="data"></param>
        public void InitQuestLine(QuestCategoryData data, bool type, Action<QuestItemObjectData> CallBack, Action<GameObject> LineCallBack, bool iSdefault = false, bool isShowFinish = false)
        {
            // With null data nothing is stored, the callbacks stay unset and the header button
            // only toggles visibility.
            if (data != null)
            {
                // Flags and category are stored before any drawing, because SetShowQuestContent
                // and UpdateQuestLineItemData read them.
                this.isShowFinish = isShowFinish;
                questType = type;
                questCategory = data;
                this.iSdefault = iSdefault;
                // Only the default row starts expanded. The others start collapsed, but their
                // buttons are still built.
                SetShowQuestContent(iSdefault);

                this.lineCallBack = LineCallBack;
                this.callBack = CallBack;
                //更新任务线上数据
                UpdateQuestLineItemData(data, true, iSdefault);
            }
        }


        /// <summary>
        /// 创建任务
        /// </summary>
        /// <param name="data"></param>
        private void CreateQuestItem(List<QuestConfigData> data, bool isUpdate = false, bool needTips = false)
        {
            // A null list leaves the existing buttons in place. An empty list removes them and
            // builds none.
            if (data != null)
            {
                //删除旧的页面
                DestoryQuestItem();
                for (int i = 0; i < data.Count; i++)
                {
                    // One button is instantiated per quest, in list order, from the prefab.
                    GameObject item = GameObject.Instantiate(questItemPrefab) as GameObject;
                    if (item != null)
                    {
                        item.SetActive(true);
                        // SetParent keeps the world position by default, so the local position and
                        // scale are reset afterwards to let the content layout place the item
                        // cleanly.
                        item.transform.SetParent(QuestContent.transform);
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localScale = Vector3.one;
                        SetQuestItem(item, data[i]);
                        // Tracked so DestoryQuestItem can remove exactly the buttons this row
                        // created.
                        questItemObjectList.Add(item);//add
                        //每次列表显示时显示引导
                        if (isUpdate)
                        {
                            // The guide tip is started only for the first quest, and only when the
                            // caller asked for both the update and the tips, as InitQuestLine does
                            // for the default row.
                            if (needTips && i == 0)
                            {
                                StartCoroutine(SetSelectTips(item));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 开启选择引导
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        IEnumerator SetSelectTips(GameObject go)
        {

            // WaitForSeconds uses scaled time. The coroutine stops if this component is destroyed
            // or its object is deactivated before the delay ends.
            yield return new WaitForSeconds(0.5f);
            // When the item has been destroyed in the meantime, Unity's null check inside
            // SetChoiceTips skips the placement.
            SetChoiceTips(true, go, "MainQuestTips");
        }

        /// <summary>
        /// 修改任务item数据
        /// </summary>
        /// <param name="go"></param>
        /// <param name="questData"></param>
        private void SetQuestItem(GameObject go, QuestConfigData questData)
        {
            if (go != null && questData != null)
            {
                // Each button is a fresh instance, so its listener is added once. The closure
                // captures this item and its quest data.
                Button button = go.GetComponent<Button>();
                if (button != null)
                {
                    button.onClick.AddListener(() =>
                    {
                        // The line object passed along is the parent of QuestContent, not the
                        // header button.
                        OnClickQuestItem(new QuestItemObjectData(go, QuestContent.transform.parent.gameObject, questData));

                    });
                }

                //根据状态进行显示文字颜色
                SetQuestStateIcon(questData, go);
            }
        }

        /// <summary>
        /// 设置当前标记的图标
        /// </summary>
        /// <param name="questData"></param>
        /// <param name="go"></param>
        private void SetQuestStateIcon(QuestConfigData questData, GameObject go)
        {
            if (questData != null)
            {
                if (go != null)
                {
                    //文本
                    Text text = go.GetComponentInChildren<Text>();
                    if (text != null)
                    {
                        // Quests with status data are drawn in white. Without status data, branch
                        // quests are white only when the branch manager reports them acceptable,
                        // and main quests are gray.
                        if (questData.StatusData != null)
                        {
                            text.color = Color.white;
                        }
                        else
                        {
                            if (questData.quest_type == QuestKind.BranchLine)
                            {
                                if (QuestBranchManagement.Instance != null && QuestBranchManagement.Instance.CheckQuestCanAcceptById(questData.id))
                                {
                                    text.color = Color.white;
                                }
                                else
                                {
                                    text.color = Color.gray;
                                }
                            }
                            else
                            {
                                text.color = Color.gray;
                            }
                        }
                        // Titles are trimmed with the same length of 25 as the header.
                        text.text = CommonTools.TrimTextSize(questData.title, 25);
                    }
                    //显示状态图标
                    Image stateIcon = go.GetComponentInChildren<Image>();
                    if (stateIcon != null)
                    {
                        string iconPath = @"questUI/";
                        if (questData.StatusData != null)
                        {

                            // NONE and START share the exclamation mark, PROGRESS and OVER share
                            // the question mark, and FINISHED gets the tick. Any other status
                            // leaves only the folder prefix as the path.
                            switch (questData.StatusData.status)           
                            {
                                // 未接
                                case QuestStatus.NONE:
                                    iconPath += "ExclamatoryMark_icon";
                                    break;
                                // 可接的任务
                                case QuestStatus.START:
                                    iconPath += "ExclamatoryMark_icon";
                                    break;
                                //进行中的任务
                                case QuestStatus.PROGRESS:
                                    iconPath += "Question_mark";
                                    break;
                                // 未提交任务
                                case QuestStatus.OVER:
                                    iconPath += "Question_mark";
                                    break;
                                // 已完成任务
                                case QuestStatus.FINISHED:
                                    iconPath += "tick_0_1";
                                    break;
                            }
                            stateIcon.gameObject.SetActive(true);
                            stateIcon.sprite = UIManager.Instance.GetIcon(iconPath);
                        }
                        else
                        {
                            // Quests without status data hide the state image instead of showing a
                            // sprite.
                            stateIcon.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 点击任务进行切换剧情
        /// </summary>
        /// <param name="questData"></param>
        private void OnClickQuestItem(QuestItemObjectData questData)
        {
            // Clicking any quest clears this row's selection marker.
            selsetIcon.SetActive(false);
            //如果是主线
            if (questData.data.quest_type == QuestKind.MainLine)
            {
                //可接任务时领取任务
                CheckMainQuestData(questData.data);
                if (questData != null && questData.data != null && questData.data.StatusData != null)
                {
                    //剧情回调函数
                    if (callBack != null)
                    {
                        callBack(questData);
                    }
                }
            }
            //如果是支线
            else
            {
                if (questData.data != null)
                {
                    //已经选择的支线任务
                    if (questData.data.StatusData != null)
                    {
                        // Branch quests that already have status data go straight to the callback.
                        if (callBack != null) callBack(questData);
                    }
                    //检测是否任可接
                    else
                    {
                        if (QuestBranchManagement.Instance != null)
                        {
                            // Branch quests without status data reach the callback only when the
                            // branch manager reports them acceptable. Otherwise the click does
                            // nothing further.
                            if (QuestBranchManagement.Instance.CheckQuestCanAcceptById(questData.data.id))
                            {
                                if (callBack != null) callBack(questData);
                            }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// 销毁所有任务
        /// </summary>
        private void DestoryQuestItem()
        {
            if (this.questItemObjectList != null)
            {
                foreach (var item in questItemObjectList)
                {
                    // Destroy is deferred until the end of the frame, so the objects vanish after
                    // this call returns, while the list is cleared at once.
                    Destroy(item);
                }
                this.questItemObjectList.Clear();
            }
        }
        /// <summary>
        /// 任务类型判断
        /// </summary>
        /// <param name="questType">主支线判断</param>
        /// <param name="directoryId">ID</param>
        /// <returns></returns>
        private string SetQuestDirectory(bool questType, string directoryId)
        {
            // Main lines look the id up under MainQuestDirectory and branch lines under
            // BranchQuestDirectory. The id is the line_type as a string.
            string desc = "";
            //主线
            if (questType)
            {
                desc = LanguageManager.Instance.GetLanguageValue(PanelEnum.MainQuestDirectory, directoryId).CheckStringIsNull();
            }
            //支线
            else
            {
                desc = LanguageManager.Instance.GetLanguageValue(PanelEnum.BranchQuestDirectory, directoryId).CheckStringIsNull();
            }
            return desc;
        }

    }


    #region 记录引导图片数据
    /// <summary>
    /// 记录引导图片数据
    /// </summary>
    public class MarkTipsData
    {
        public int modelId;
        public bool state;
        public MarkTipsData(int modelId, bool state)
        {
            this.modelId = modelId;
            this.state = state;
        }
    }
    #endregion

    #region 记录任务数据定义
    /// <summary>
    /// 任务数据item
    /// </summary>
    public class QuestItemObjectData
    {
        /// <summary>
        /// 任务对象
        /// </summary>
        public GameObject item;
        /// <summary>
        /// 任务线对象
        /// </summary>
        public GameObject line;
        /// <summary>
        /// 任务数据
        /// </summary>
        public QuestConfigData data;

        ~QuestItemObjectData()
        {
            this.data = null;
            this.line = this.item = null;
        }

        /// <summary>
        /// In this file the constructor is called only from SetQuestItem's click handler, with the
        /// clicked button, the parent of QuestContent and the quest data.
        /// </summary>
        public QuestItemObjectData(GameObject go, GameObject line, QuestConfigData data)
        {
            this.item = go;
            this.line = line;
            this.data = data;
        }

    }
    #endregion
}
