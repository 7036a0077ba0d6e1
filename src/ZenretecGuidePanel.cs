/*
 * Drives a guide popup window with two modes. In the selection screen the player picks one of five
 * guide topics and confirms with Accept; in the message screen the text and the OK action follow a
 * GuideType passed to InitInfo. Choices are written into the shared ZenretecGuideManager
 * (guideType, isNewUser), and later buttons read them back, so a topic must be stored before
 * Accept or the choose panel act on it. LockInputLimit in Start pairs with UnlockInputLimit in
 * ClosePanel, which also removes the popup entry by id and destroys the window. Some buttons swap
 * the content in place through InitInfo instead of closing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using FenreLin.Language;

public class ZenretecGuidePanel : Window
{
    /// <summary>
    /// Id of this popup in ZenretecCreatePopUpManange. It is used for removal on close or
    /// destruction and reused when content is swapped through InitInfo.
    /// </summary>
    private string id;
    /// <summary>
    /// Current message mode, which selects both the text in SetShowpanelTxt and the action taken by
    /// OK.
    /// </summary>
    private ZenretecGuideManager.GuideType type;
    public Transform welcome;
    public Image choosePanel;
    public GameObject showpanel;

    public Text welcomeTxt;
    public Text showTxt;
    public Text chooseTxt;

    public Button closeBtn;
    public Button guide_1_Btn;
    public Button guide_2_Btn;
    public Button AccetpBtn;
    public Button guide_3_Btn;
    public Button guide_4_Btn;
    public Button guide_5_Btn;

    public Button sureBtn;
    public Button okBtn;
    public Button agreeBtn;
    public Button cancelBtn;

    /// <summary>
    /// Looks up the singleton on every access. Methods that use it without a null check assume it
    /// exists.
    /// </summary>
    private ZenretecGuideManager mGuide
    {
        get
        {
            return SingletonBehaviour<ZenretecGuideManager>.Instance;
        }
    }

    protected override void OnDestroy()
    {
        welcome = null;
        showpanel = null;
        choosePanel = null;

        welcomeTxt = showTxt = chooseTxt = null;
        guide_5_Btn = guide_4_Btn = guide_3_Btn = AccetpBtn = guide_1_Btn = guide_2_Btn = sureBtn = okBtn =
            agreeBtn = cancelBtn = null;

        // OnDestroy runs on every destruction, so the entry is removed even when ClosePanel was
        // not the path taken.
        SingletonBehaviour<ZenretecCreatePopUpManange>.Instance.RemoveDataByid(id);
        base.OnDestroy();
    }

    protected override void Start()
    {
        base.Start();
        LockInputLimit();
        // Each listener is added once here. SetGuideBtn skips null buttons, so the panel still
        // starts when some buttons are not assigned.
        SetGuideBtn(okBtn, OnOkBtn);
        SetGuideBtn(sureBtn, OnSureBtn);
        SetGuideBtn(agreeBtn, OnAgreeBtn);
        SetGuideBtn(cancelBtn, OnCancelBtn);
        SetGuideBtn(guide_1_Btn, OnGuide1Btn);
        SetGuideBtn(guide_2_Btn, OnGuide2Btn);
        SetGuideBtn(guide_3_Btn, OnGuide3Btn);
        SetGuideBtn(guide_4_Btn, OnGuide4Btn);
        SetGuideBtn(guide_5_Btn, OnGuide5Btn);
        SetGuideBtn(AccetpBtn, OnAcceptBtn);
        SetGuideBtn(closeBtn, OnClosePlaneBtn);

        welcomeTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "1");

        // The selection starts empty, which also hides Accept until a topic is picked.
        SetChoosePanel(false);
        SetSelectTips(ZenretecGuideManager.GuideIDType.non);

        // Topics whose quest is already finished (100001 for the first button, 100004 for the
        // third) are disabled and marked Done.
        InitGuideButton(guide_1_Btn, CheckQuestState(100001));
        InitGuideButton(guide_3_Btn, CheckQuestState(100004));
    }


    private void OnClosePlaneBtn()
    {
        ClosePanel();
    }

    private bool CheckQuestState(int questId)
    {
        // Returns false when the quest manager is missing, so the buttons stay enabled.
        return QuestMainManagement.Instance != null && QuestMainManagement.Instance.CheckQuestFinishedByQuestID(questId);
    }

    /// <summary>
    /// When isShow is true, the button is disabled and its optional Done child is shown; when
    /// false, the button is enabled and Done is hidden.
    /// </summary>
    private void InitGuideButton(Button guideBtn, bool isShow)
    {
        var guideObj = guideBtn.transform.Find("Done");
        guideBtn.interactable = !isShow;
        if (guideObj != null)
            guideObj.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// With _isShow false the button is hidden and gets no listener. Every call in Start uses the
    /// default of true.
    /// </summary>
    private void SetGuideBtn(Button _btn, UnityAction _onClick, bool _isShow = true)
    {
        if (_btn != null)
        {
            _btn.gameObject.SetActive(_isShow);
            if (_isShow)
            {
                _btn.onClick.AddListener(_onClick);
            }
        }

    }

    /// <summary>
    /// Called both when the popup is created and during in-panel transitions. SetShowpanelTxt reads
    /// the type that ShowContent stores, so the two must run in this order.
    /// </summary>
    public void InitInfo(string _id, ZenretecGuideManager.GuideType _type)
    {
        id = _id;
        ShowContent(_type);
        SetShowpanelTxt();

    }

    void ShowContent(ZenretecGuideManager.GuideType _type)
    {
        type = _type;
        // The selection group is the grandparent of guide_1_Btn and is shown only in select mode.
        guide_1_Btn.transform.parent.parent.gameObject.SetActive(_type == ZenretecGuideManager.GuideType.select);
        // These are exactly the types SetShowpanelTxt has a case for. Any other type, such as
        // select, hides the message panel.
        showpanel.SetActive(
            _type == ZenretecGuideManager.GuideType.hint ||
            _type == ZenretecGuideManager.GuideType.failed ||
            _type == ZenretecGuideManager.GuideType.success ||
            _type == ZenretecGuideManager.GuideType.drone ||
            _type == ZenretecGuideManager.GuideType.finishDrone ||
            _type == ZenretecGuideManager.GuideType.pirateProp ||
            _type == ZenretecGuideManager.GuideType.startFarm ||
            _type == ZenretecGuideManager.GuideType.capturePirates ||
            _type == ZenretecGuideManager.GuideType.noneFarmPos ||
            _type == ZenretecGuideManager.GuideType.gotoFarm ||
            _type == ZenretecGuideManager.GuideType.gotoFarm1 ||
            _type == ZenretecGuideManager.GuideType.gotoFarm3 ||
            _type == ZenretecGuideManager.GuideType.gotoFarm5 ||
            _type == ZenretecGuideManager.GuideType.gotoFarm8
        );

    }

    void SetShowpanelTxt()
    {
        // Types without a case, and hint with a topic other than pirate, farm or worldExpo, leave
        // showTxt as it was.
        switch (type)
        {
            case ZenretecGuideManager.GuideType.hint:
                switch (mGuide.guideType)
                {
                    case ZenretecGuideManager.GuideIDType.pirate:
                    case ZenretecGuideManager.GuideIDType.farm:
                        showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "6");
                        break;
                    case ZenretecGuideManager.GuideIDType.worldExpo:
                        // The worldExpo hint reuses the pirate and farm text when isZalvedex is
                        // set and uses its own text otherwise.
                        showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, mGuide.isZalvedex ? "6" : "13");
                        break;
                }

                break;
            case ZenretecGuideManager.GuideType.failed:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "9");
                break;
            case ZenretecGuideManager.GuideType.success:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "10");
                break;
            case ZenretecGuideManager.GuideType.drone:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "11");
                break;
            case ZenretecGuideManager.GuideType.finishDrone:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "12");
                break;
            case ZenretecGuideManager.GuideType.pirateProp:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "14");
                break;
            case ZenretecGuideManager.GuideType.startFarm:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "17");
                break;
            case ZenretecGuideManager.GuideType.noneFarmPos:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "18");
                break;
            case ZenretecGuideManager.GuideType.capturePirates:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "20");
                break;
            case ZenretecGuideManager.GuideType.gotoFarm:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "15");
                break;
            case ZenretecGuideManager.GuideType.gotoFarm1:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "24");
                break;
            case ZenretecGuideManager.GuideType.gotoFarm3:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "26");
                break;
            case ZenretecGuideManager.GuideType.gotoFarm5:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "27");
                break;
            case ZenretecGuideManager.GuideType.gotoFarm8:
                showTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "29");
                break;
        }
    }

    /// <summary>
    /// Each topic button only records the choice in the manager and moves the highlight; no action
    /// runs until Accept.
    /// </summary>
    private void OnGuide1Btn()
    {
        SetGuideType(ZenretecGuideManager.GuideIDType.startQuest);
        SetSelectTips(ZenretecGuideManager.GuideIDType.startQuest);
    }
    private void OnGuide2Btn()
    {
        SetGuideType(ZenretecGuideManager.GuideIDType.pirate);
        SetSelectTips(ZenretecGuideManager.GuideIDType.pirate);
    }
    private void OnGuide3Btn()
    {
        SetGuideType(ZenretecGuideManager.GuideIDType.build);
        SetSelectTips(ZenretecGuideManager.GuideIDType.build);
    }
    /// <summary>
    /// Acts on the topic last stored in the manager. world3d, startQuest and build finish here and
    /// close the panel, while pirate, farm and worldExpo open the choose panel for a second
    /// confirmation.
    /// </summary>
    private void OnAcceptBtn()
    {
        if (mGuide != null)
        {
            switch (mGuide.guideType)
            {
                case ZenretecGuideManager.GuideIDType.world3d:
                    ClosePanel();
                    break;
                case ZenretecGuideManager.GuideIDType.startQuest:
                    if (SingletonBehaviour<GuideQuestSystem.GuideQuestManager>.Instance != null)
                    {
                        SingletonBehaviour<GuideQuestSystem.GuideQuestManager>.Instance.GetGuideQuestData(0);
                    }
                    ClosePanel();
                    break;
                case ZenretecGuideManager.GuideIDType.pirate:
                    SetChoosePanel(true);
                    break;
                case ZenretecGuideManager.GuideIDType.build:
                    if (QuestMainManagement.Instance != null)
                    {
                        QuestMainManagement.Instance.OpenDailyTask(100004);
                    }
                    ClosePanel();
                    break;
                case ZenretecGuideManager.GuideIDType.farm:
                case ZenretecGuideManager.GuideIDType.worldExpo:
                    SetChoosePanel(true);
                    break;
            }
        }

        // This runs even after ClosePanel, because Unity's Destroy takes effect at the end of the
        // frame. It clears the highlight and hides Accept.
        SetSelectTips(ZenretecGuideManager.GuideIDType.non);
    }

    void OnGuide5Btn()
    {
        SetGuideType(ZenretecGuideManager.GuideIDType.world3d);
        SetSelectTips(ZenretecGuideManager.GuideIDType.world3d);

    }
    void OnGuide4Btn()
    {
        SetGuideType(ZenretecGuideManager.GuideIDType.farm);
        SetSelectTips(ZenretecGuideManager.GuideIDType.farm);
    }

    /// <summary>
    /// Picking any topic also clears the manager's new-user flag.
    /// </summary>
    private void SetGuideType(ZenretecGuideManager.GuideIDType _guideType)
    {
        mGuide.guideType = _guideType;
        mGuide.isNewUser = false;
    }

    /// <summary>
    /// Texts and button labels are set only for pirate, worldExpo and farm, so other topics keep
    /// the labels shown before. The background sprite path ends in the topic's enum name, for
    /// example UI/ZenretecGuide/farm.
    /// </summary>
    private void SetChoosePanel(bool _isShow)
    {
        if (choosePanel != null)
        {
            choosePanel.gameObject.SetActive(_isShow);
            if (_isShow)
            {
                // Labels come from the first Text found under each button, and a missing one is
                // skipped.
                Text sureTxt = agreeBtn.GetComponentInChildren<Text>();
                Text cancelTxt = cancelBtn.GetComponentInChildren<Text>();
                switch (mGuide.guideType)
                {
                    case ZenretecGuideManager.GuideIDType.pirate:
                        chooseTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "21");
                        if (sureTxt != null)
                        {
                            sureTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "30");
                        }
                        if (cancelTxt != null)
                        {
                            cancelTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "31");
                        }

                        break;
                    case ZenretecGuideManager.GuideIDType.worldExpo:
                        chooseTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "22");
                        if (sureTxt != null)
                        {
                            sureTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "30");
                        }
                        if (cancelTxt != null)
                        {
                            cancelTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "31");
                        }
                        break;
                    case ZenretecGuideManager.GuideIDType.farm:
                        chooseTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "23");
                        if (sureTxt != null)
                        {
                            sureTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "32");
                        }
                        if (cancelTxt != null)
                        {
                            cancelTxt.text = LanguangeEx.Lang(this, PanelEnum.ZenretecGuidePanel, "33");
                        }
                        break;
                }
                choosePanel.sprite = ResourceManager.Load<Sprite>("UI/ZenretecGuide/" + mGuide.guideType, false);

            }
        }
    }


    private void OnSureBtn()
    {
        mGuide.isNewUser = false;
        // Marks guide task 3 complete and clears the new-user flag before closing.
        mGuide.GuideTaskComplete(3);
        ClosePanel();
    }

    /// <summary>
    /// Every closing path ends here: input is unlocked, the popup entry is removed, the UI manager
    /// drops the panel and the object is destroyed.
    /// </summary>
    void ClosePanel()
    {
        UnlockInputLimit();
        SingletonBehaviour<ZenretecCreatePopUpManange>.Instance.RemoveDataByid(id);
        UIManager.Instance.DestroyPlane(PanelEnum.ZenretecGuidePanel, false);
        Destroy(gameObject);
    }
    /// <summary>
    /// OK closes the panel at the end, except when gotoFarm5 re-inits to noneFarmPos. That
    /// message stays shown until OK is pressed again.
    /// </summary>
    private void OnOkBtn()
    {
        switch (type)
        {
            case ZenretecGuideManager.GuideType.failed:
                // A failed pirate capture sends FailedToCatchPirates, marked as not a new guide,
                // to listeners of SetNetProp.
                EventDispatcher.Instance.DispatchEvent(CommonEventType.SetNetProp, new ZenretecGuideManager.GuideData
                {
                    isNewGuide = false,
                    newGuide = mGuide.FailedToCatchPirates,
                });
                break;
            case ZenretecGuideManager.GuideType.gotoFarm1:
                // rarmCount tracks farm progress. OK on gotoFarm1 sets it to 2 and points the
                // player at the seed shop, and OK on gotoFarm3 sets it to 4.
                mGuide.rarmCount = 2;
                SearchMenuManager.Instance.ShowSearchTips(new SearchInfo(0, LanguageManager.Instance.GetLanguageValue(PanelEnum.ZenretecGuidePanel, "25"), SearchType.Build, null) { searchkey = "Seed shop" });
                break;
            case ZenretecGuideManager.GuideType.gotoFarm3:
                mGuide.rarmCount = 4;
                break;
            case ZenretecGuideManager.GuideType.gotoFarm5:
                // When InitPlant returns false, OK falls through and closes the panel as for other
                // types.
                if (mGuide.InitPlant())
                {
                    InitInfo(id, ZenretecGuideManager.GuideType.noneFarmPos);
                    return;
                }
                break;
        }
        ClosePanel();
    }
    /// <summary>
    /// Only hides the choose panel. The topic stays stored in the manager and the window stays
    /// open.
    /// </summary>
    private void OnCancelBtn()
    {
        SetChoosePanel(false);
    }

    private void OnAgreeBtn()
    {
        // ResetStart(true) runs for every topic, including a farm topic with a non-zero rarmCount,
        // where nothing else happens.
        mGuide.ResetStart(true);
        switch (mGuide.guideType)
        {
            case ZenretecGuideManager.GuideIDType.pirate:
                // The pirate topic points the search tip at the manager's TempVe3 position and
                // closes the panel.
                mGuide.GetNetProp(true);
                SearchMenuManager.Instance.ShowSearchTips(new SearchInfo(0, LanguageManager.Instance.GetLanguageValue(PanelEnum.ZenretecGuidePanel, "8"), SearchType.Build, null)
                {
                    targetPos = mGuide.TempVe3.ToVector3(),
                });
                ClosePanel();
                break;
            case ZenretecGuideManager.GuideIDType.worldExpo:
                mGuide.GetNetProp(false);

                // The worldExpo topic points the search tip at a fixed world position.
                SearchMenuManager.Instance.ShowSearchTips(new SearchInfo(0, LanguageManager.Instance.GetLanguageValue(PanelEnum.SearchName, "DroneTaxiNpc"), SearchType.Build, null)
                {
                    targetPos = new Vector3(-47.54f, 109.5f, 76.07f)

                });
                ClosePanel();
                break;
            case ZenretecGuideManager.GuideIDType.farm:

                // Only a fresh farm guide (rarmCount 0) acts here. It points the player to the
                // farm, switches this window to the gotoFarm message and hides the choose panel,
                // leaving the window open for OK.
                int index = mGuide.rarmCount;
                if (index == 0)
                {
                    SearchMenuManager.Instance.ShowSearchTips(new SearchInfo(0, LanguageManager.Instance.GetLanguageValue(PanelEnum.ZenretecGuidePanel, "16"), SearchType.Build, null) { searchkey = "Farm" });
                    InitInfo(id, ZenretecGuideManager.GuideType.gotoFarm);
                    OnCancelBtn();
                }
                break;
        }


    }

    /// <summary>
    /// Highlights the selectTips child of the chosen topic's button and clears the others. Any
    /// topic shows Accept and non hides it; a topic with no case, such as worldExpo, changes
    /// nothing.
    /// </summary>
    private void SetSelectTips(ZenretecGuideManager.GuideIDType type)
    {
        switch (type)
        {
            case ZenretecGuideManager.GuideIDType.build:
                SetAccept(true);
                GetSelectTips(guide_1_Btn.transform, false);
                GetSelectTips(guide_2_Btn.transform, false);
                GetSelectTips(guide_3_Btn.transform, true);
                GetSelectTips(guide_4_Btn.transform, false);
                GetSelectTips(guide_5_Btn.transform, false);
                break;
            case ZenretecGuideManager.GuideIDType.farm:
                SetAccept(true);
                GetSelectTips(guide_1_Btn.transform, false);
                GetSelectTips(guide_2_Btn.transform, false);
                GetSelectTips(guide_3_Btn.transform, false);
                GetSelectTips(guide_4_Btn.transform, true);
                GetSelectTips(guide_5_Btn.transform, false);
                break;
            case ZenretecGuideManager.GuideIDType.pirate:
                SetAccept(true);
                GetSelectTips(guide_1_Btn.transform, false);
                GetSelectTips(guide_2_Btn.transform, true);
                GetSelectTips(guide_3_Btn.transform, false);
                GetSelectTips(guide_4_Btn.transform, false);
                GetSelectTips(guide_5_Btn.transform, false);
                break;
            case ZenretecGuideManager.GuideIDType.startQuest:
                GetSelectTips(guide_1_Btn.transform, true);
                GetSelectTips(guide_2_Btn.transform, false);
                GetSelectTips(guide_3_Btn.transform, false);
                GetSelectTips(guide_4_Btn.transform, false);
                GetSelectTips(guide_5_Btn.transform, false);
                SetAccept(true);
                break;
            case ZenretecGuideManager.GuideIDType.world3d:
                GetSelectTips(guide_1_Btn.transform, false);
                GetSelectTips(guide_2_Btn.transform, false);
                GetSelectTips(guide_3_Btn.transform, false);
                GetSelectTips(guide_4_Btn.transform, false);
                GetSelectTips(guide_5_Btn.transform, true);
                SetAccept(true);
                break;
            case ZenretecGuideManager.GuideIDType.non:
                GetSelectTips(guide_1_Btn.transform, false);
                GetSelectTips(guide_2_Btn.transform, false);
                GetSelectTips(guide_3_Btn.transform, false);
                GetSelectTips(guide_4_Btn.transform, false);
                GetSelectTips(guide_5_Btn.transform, false);
                SetAccept();
                break;
        }

    }
    /// <summary>
    /// Interactable state and visibility are set together, so a hidden Accept is also not
    /// clickable.
    /// </summary>
    private void SetAccept(bool value = false)
    {
        if (AccetpBtn != null)
        {
            AccetpBtn.interactable = value;
            AccetpBtn.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// Looks for a direct child named selectTips; a button without one is left alone.
    /// </summary>
    private void GetSelectTips(Transform obj, bool show)
    {
        if (obj != null)
        {
            var selectTips = obj.Find("selectTips");
            if (selectTips != null)
            {
                selectTips.gameObject.SetActive(show);
            }
        }
    }
}
