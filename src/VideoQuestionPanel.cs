/*
 * Runs a quiz panel in three modes chosen by the Open entry points: video questions tied to a
 * VideoData level, single quest questions fetched by id, and a fixed-length series for a guide
 * quest started through InitPlane. Every mode asks EduDataManager for a question and lands in
 * VideoQuestionCallback, which reads EduDataManager.Instance.VideoQuestionData and builds either
 * an input page or shuffled option items. OnSubmit sends the answer. The reply then fetches the
 * next question, shows a result popup whose buttons fetch again, or closes the panel. Init must
 * run before a question arrives, because it creates the item list and caches the submit button and
 * progress bar; it also resets questType, so each Open sets the real mode after calling it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FenreLin.Language;
using FenreLin.UI;
using UnityEngine.UI;
using GuideQuestSystem;

public class VideoQuestionPanel : MonoBehaviour
{
    /// <summary>
    /// Found by name through UIManager in Init; the option items are parented under
    /// AnswerItemParent, and BtnSubmit and ProgressItem are cached for later enabling and drawing.
    /// </summary>
    private GameObject AnswerItemParent;
    private GameObject BtnSubmit;
    private SetProgressItem ProgressItem;

    public GameObject QuestionList;
    public GameObject InputQuestion;
    public Transform LevelInfo;
    public Transform ProgressBar;
    public GameObject PopFailure;
    public GameObject PopSucceed;
    public GameObject PopUpgrade;
    public GameObject PopCompleteLevel;
    public GameObject PopAnseredAllForToday;
    /// <summary>
    /// Last question fetched; OnSubmit reads its type to decide whether the answer comes from the
    /// chosen option or from InputPage.
    /// </summary>
    public QuestionData CurrentQData;
    public GameObject titleIcon_VidoLevel;
    public Text questionTitle;
    /// <summary>
    /// In video mode this is EduDataManager's CurrentVideoData, updated in place from each answer
    /// reply; in ninja mode it is a new object carrying only the video id.
    /// </summary>
    public VideoData CurrentVData;
    /// <summary>
    /// Pool of option items reused across questions; it only grows, so it can hold more items than
    /// the current question has options.
    /// </summary>
    private List<AnswerItem> AnswerItemList;
    /// <summary>
    /// One-based number of the chosen option in its unshuffled order, so option1 is 1; it is sent
    /// as the answer string.
    /// </summary>
    private int SelectedAnswerId;
    /// <summary>
    /// Counts questions shown since Init or the last level-up; it prefixes the question text and
    /// measures ninja progress.
    /// </summary>
    private int QuestionCounter;
    private QuestType questType;
    /// <summary>
    /// Maps each option's unshuffled index to its text, rebuilt per question by RandomlyAnswers so
    /// a clicked text can be turned back into its index.
    /// </summary>
    private Dictionary<int, string> ReorderAnswers;
    /// <summary>
    /// Set once the player agrees to keep going past the daily limit, so later questions flagged as
    /// duplicate skip the popup.
    /// </summary>
    private bool IsGoonAnswerQuestions;
    /// <summary>
    /// Position in EduManager's questCurrentQuestionIndex list during Normal mode.
    /// </summary>
    private int currentQuestionIndex;
    /// <summary>
    /// Number of correct answers needed to finish a ninja series.
    /// </summary>
    private int AllQuestionAmount;
    /// <summary>
    /// Key passed to InitPlane, used to read guide-quest share data and to address the Lua calls.
    /// </summary>
    private string md5;
    /// <summary>
    /// Reports the end of a ninja series: true when enough answers were correct, false when the
    /// player gives up after a wrong one.
    /// </summary>
    System.Action<bool> QuestQuestionCallback;
    /// <summary>
    /// Drops references to scene objects and empties both collections when the component is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        AnswerItemParent = titleIcon_VidoLevel = QuestionList = PopUpgrade = PopSucceed = PopFailure = PopCompleteLevel = PopAnseredAllForToday = InputQuestion = BtnSubmit = null;
        InputPage = null;
        CurrentQData = null;
        ProgressItem = null;
        CurrentVData = null;
        questionTitle = null;
        ProgressBar = LevelInfo = null;
        QuestQuestionCallback = null;
        if (AnswerItemList != null)
        {
            AnswerItemList.Clear();
        }
        if (ReorderAnswers != null)
        {
            ReorderAnswers.Clear();
        }
    }

    /// <summary>
    /// Selects the mode: None for video level questions, Normal for quest questions opened by id,
    /// MentalNinja for the guide-quest series.
    /// </summary>
    public enum QuestType
    {
        None,
        Normal,
        MentalNinja,
    }

    /// <summary>
    /// Compared with QuestionData.type as integers: 0 means a multiple-choice question, 1 means
    /// typed input.
    /// </summary>
    public enum QuestionType
    {
        selected,
        input
    }

    /// <summary>
    /// Shared setup for every Open path. It resets questType to None, creates a fresh item list,
    /// hooks the close and submit buttons, and registers this object with ZenretecKeyBoard, which
    /// OnClose undoes.
    /// </summary>
    private void Init()
    {
        questType = QuestType.None;
        EventDispatcher.Instance.DispatchEvent(CommonEventType.NEED_CLOSE_PHONE_UI);

        AnswerItemList = new List<AnswerItem>();
        UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "QuestionPanel", true);
        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "QueClose", this, UIEventType.mouseClick, OnClose);

        AnswerItemParent = UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "Answers");
        BtnSubmit = UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "QueSubmit");
        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "QueSubmit", this, UIEventType.mouseClick, OnSubmit);
        ProgressItem = ProgressBar.GetComponent<SetProgressItem>();

        ZenretecKeyBoard.AddForbid3DScreenEventAnswer(gameObject);
        ZenretecKeyBoard.AddForbidVirtualKeyboardEventAnswer(gameObject);

        // A fresh session numbers questions from 1 and shows the daily-limit popup again if the
        // server flags the question.
        QuestionCounter = 0;
        IsGoonAnswerQuestions = false;

        // Caches the quest progress slider and text and zeroes them before hiding them;
        // CreateQuestionList shows them again outside video mode.
        InitQuestQuestionPlane();
        SetQuestQuestionPlane(false);
    }

    //打开（视频问答）
    public void Open(VideoData _data)
    {
        // The title is set before Init. The question is requested by the passed video's id, while
        // the level and progress display later use EduDataManager's CurrentVideoData.
        gameObject.SetActive(true);
        ChangeTitle(true);
        Init();
        questType = QuestType.None;
        CurrentVData = EduDataManager.Instance.CurrentVideoData;
        GetQuestion(_data.id);
    }

    //打开（随机问答）
    public void Open(int question_id)
    {
        // Fetches one quest question by id; answers in Normal mode go out through the quest answer
        // message in OnSubmit.
        gameObject.SetActive(true);
        ChangeTitle(false);
        Init();
        questType = QuestType.Normal;
        EduDataManager.Instance.GetOpenQuestion(question_id, VideoQuestionCallback);
    }

    /// <summary>
    /// CurrentVData is a new object carrying only the id, since this mode shows no level info. The
    /// request passes 1 as the infinite flag, and amount correct answers end the series through the
    /// callback.
    /// </summary>
    public void OpenNinjaQuestion(int video_id, int amount, System.Action<bool> callback = null)
    {
        gameObject.SetActive(true);
        ChangeTitle(false);
        Init();
        questType = QuestType.MentalNinja;
        CurrentVData = new VideoData();
        CurrentVData.id = video_id;
        AllQuestionAmount = amount;
        QuestQuestionCallback = callback;
        EduDataManager.Instance.GetVideoQuestion(video_id, 1, VideoQuestionCallback);
    }

    /// <summary>
    /// Reads the video id and question count from guide-quest share data keyed by md5. When a video
    /// id is present it starts a ninja series whose outcome is reported to Lua as done or as a
    /// wrong answer before the panel closes. Nothing opens if the manager, the data or the id is
    /// missing.
    /// </summary>
    public void InitPlane(string md5)
    {
        this.md5 = md5;
        if(GuideQuestManager.Instance != null)
        {
            var data = GuideQuestManager.Instance.GetShareData(md5);
            if(data != null)
            {
                string videoID = data["NinjaQuestLine1_video_id"];
                string questionAmount = data["NinjaQuestLine1_question_amount"];
                if (!string.IsNullOrEmpty(videoID))
                {
                    OpenNinjaQuestion(int.Parse(videoID), int.Parse(questionAmount), isDone =>
                    {
                        if (isDone)
                        {
                            GuideQuestInterface.CallLua(md5, GuideQuestCMDManager.GetQuestCmd(FirstCmdType.VideoQuestionPanel, secondCmdType.yesBtn), "videoQuestionDone");
                        }
                        else
                        {
                            GuideQuestInterface.CallLua(md5, GuideQuestCMDManager.GetQuestCmd(FirstCmdType.VideoQuestionPanel, secondCmdType.noBtn), "WrongAnswer");
                        }

                        OnClose(null);
                    });

                }
            }
        }
    }

    /// <summary>
    /// infinite is forwarded to EduDataManager; video-mode retries use the default 0, ninja
    /// follow-ups pass 1.
    /// </summary>
    private void GetQuestion(int id, int infinite = 0)
    {
        EduDataManager.Instance.GetVideoQuestion(id, infinite, VideoQuestionCallback);
    }

    /// <summary>
    /// true shows the video level icon and the video quiz title, false hides the icon and uses the
    /// quest quiz title.
    /// </summary>
    private void ChangeTitle(bool value)
    {
        if (value)
        {
            titleIcon_VidoLevel.SetActive(true);
            questionTitle.text = CommonTools.CheckStringIsNull(LanguageManager.Instance.GetLanguageValue(PanelEnum.VideoQuestionPanel, "1_planeName_vedio_Questtion"));
        }
        else
        {
            titleIcon_VidoLevel.SetActive(false);
            questionTitle.text = CommonTools.CheckStringIsNull(LanguageManager.Instance.GetLanguageValue(PanelEnum.VideoQuestionPanel, "2_planeName_quest_Question"));
        }
    }

    /// <summary>
    /// The parameter is unused, so internal paths pass null. Destroys the panel, removes the
    /// keyboard registrations made in Init and signals that the main quest may finish.
    /// </summary>
    public void OnClose(GameObject go)
    {
        UIManager.Instance.DestroyPlane(PanelEnum.VideoQuestionPanel);
        ZenretecKeyBoard.Remove3DScreenEventAnswer(gameObject);
        ZenretecKeyBoard.RemoveVirtualKeyboardEventAnswer(gameObject);
        EventDispatcher.Instance.DispatchEvent(CommonEventType.QUEST_MAIN_CAN_FINISH);
    }

    /// <summary>
    /// Entry point for every question fetch. Success with data goes on to
    /// CheckIsAnsweredAllQuestion; success without data only shows a tip and leaves the panel open,
    /// while a failed fetch shows the tip and closes it.
    /// </summary>
    private void VideoQuestionCallback(bool isSuccess)
    {
        if (isSuccess)
        {
            if (EduDataManager.Instance.VideoQuestionData != null)
            {
                CheckIsAnsweredAllQuestion();
            }
            else
            {
                PopupEx.ShowTips(this, LanguangeEx.Lang(this, "DATA_LOSS"), StringType.error);
            }
        }
        else
        {
            PopupEx.ShowTips(this, LanguangeEx.Lang(this, "DATA_LOSS"), StringType.error);
            OnClose(null);
        }
    }

    //更变获得的问题
    private void CheckIsAnsweredAllQuestion()
    {
        CurrentQData = EduDataManager.Instance.VideoQuestionData;

        if(CurrentQData == null)
        {
            return;
        }

        // duplicate equal to 1 means the daily count is used up; the popup then asks first, unless
        // the player already chose to continue in this session.
        if (CurrentQData.duplicate == 1 && !IsGoonAnswerQuestions)
        {
            SetAnsweredAllForTodayPopup();
        }
        else
        {
            CreateQuestionList();
        }
    }

    private void CreateQuestionList()
    {
        // Each call counts one more question, so the counter becomes the number shown in front of
        // the question text.
        QuestionCounter++;

        if (CurrentQData.type == (int)QuestionType.input)  //输入题
        {
            QuestionList.SetActive(false);
            InputQuestion.SetActive(true);
            CreateInputQuestion(CurrentQData);
        }
        else  //选择题
        {
            QuestionList.SetActive(true);
            InputQuestion.SetActive(false);
            CreateOptionQuestion(CurrentQData);
        }

        // Video mode refreshes the level bar, the answered/needed text, the video name and the
        // current level; the other modes hide that bottom info and show the quest progress bar
        // instead.
        if (questType == QuestType.None)
        {
            SetQuestQuestionPlane(false);
            ProgressItem.SetProgressBar(CurrentVData);
            SetProgressInfo();
            UIManager.Instance.GetObject<Text>(PanelEnum.VideoQuestionPanel, "QuestionTitle").text = CurrentVData.video_name;
            SetLevelUpInfo(LevelInfo, CurrentVData.current_level);
        }
        else
        {
            SetBottomInfoVisible(false);
            SetQuestQuestionPlane(true);
        }
    }

    /// <summary>
    /// Toggles both level labels, the progress text and the progress bar together.
    /// </summary>
    private void SetBottomInfoVisible(bool visible)
    {
        UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "LV_next", visible);
        UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "LV_cur", visible);
        UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "ProgressTxt", visible);
        ProgressItem.SetVisible(visible);
    }

    #region Input

    private void CreateInputQuestion(QuestionData QData)
    {
        // Submit stays off until InputQuestionPage reports through SetSubmitEnabled; if no page is
        // found under InputQuestion nothing turns it back on.
        SetSubmitEnabled(false);
        UIManager.Instance.Txt(PanelEnum.VideoQuestionPanel, "TxtInputQuestion", QuestionCounter.ToString() + ". " + QData.question);
        UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "InputQuestion", true);
        InputPage = InputQuestion.GetComponentInChildren<InputQuestionPage>();
        if (InputPage != null)
        {
            InputPage.init(QData, SetSubmitEnabled);
        }
    }

    InputQuestionPage InputPage;

    #endregion

    #region Option

    private void CreateOptionQuestion(QuestionData QData)
    {
        UIManager.Instance.Txt(PanelEnum.VideoQuestionPanel, "Question", QuestionCounter.ToString() + ". " + QData.question);
        SetSubmitEnabled(false);
        var answerAmount = 0;  //ANSWER文字产生的数量
        var answerDatas = new List<string>();
        // Needs option1 and option2 to be non-empty, otherwise no items are built and submit stays
        // off. option3 and option4 are added independently when present, so two to four answers
        // result.
        if (QData.option1 != null && QData.option1 != "" && QData.option2 != null && QData.option2 != "")
        {
            answerDatas.Add(QData.option1);
            answerDatas.Add(QData.option2);

            if (QData.option3 != null && QData.option3 != "")
            {
                answerDatas.Add(QData.option3);
            }
            if (QData.option4 != null && QData.option4 != "")
            {
                answerDatas.Add(QData.option4);
            }

            answerAmount = answerDatas.Count;
        }
        else
        {
            return;
        }

        var answerObj = ResourceManager.Load<GameObject>("Perfabs/UI/Educational/AnswerItem");
        var answerList = RandomlyAnswers(answerDatas);  //乱序后的答案
        int listCount = AnswerItemList.Count;
        // Items are taken from the pool by position and only created when the pool is short, so a
        // four-option question after a three-option one creates just one item.
        for (int i = 0; i < answerAmount; i++)  //按出题数量产生"ANSWER"文本并赋值
        {
            AnswerItem answerItem;
            if (i < listCount)
            {
                answerItem = AnswerItemList[i];
            }
            else
            {
                answerItem = UnityEngine.Object.Instantiate(answerObj).GetComponent<AnswerItem>();
                AnswerItemList.Add(answerItem);
            }
            answerItem.transform.SetParent(AnswerItemParent.transform);
            // The item gets its position i, which OnAnswerClick uses as the list index, and the
            // shuffled text.
            answerItem.Init(i, answerList[i], OnAnswerClick);

            RectTransform rect = answerItem.transform.GetComponent<RectTransform>();
            // Scale and depth are reset after reparenting, with z set to 0 in both.
            rect.localScale = new Vector3(1f, 1f, 0f);
            rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, 0f);
        }
    }

    /// <summary>
    /// Shuffles the list in place and returns the same list. ReorderAnswers is filled before the
    /// swaps, so it keeps the original order. Each position i swaps with a random position in 0 to
    /// n-1; for example A,B,C may become C,A,B.
    /// </summary>
    private List<string> RandomlyAnswers(List<string> arr)  //乱序答案
    {
        var n = arr.Count;  //答案的数量
        ReorderAnswers = new Dictionary<int, string>();
        var str = "";
        for (int i = 0; i < n; i++)
        {
            ReorderAnswers.Add(i, arr[i]);
        }
        var rnd = new System.Random();
        for (int i = 0; i < n; ++i)
        {
            int randI = rnd.Next(0, n);
            if (randI != i)
            {
                str = arr[i];
                arr[i] = arr[randI];
                arr[randI] = str;
            }
        }
        return arr;
    }

    #endregion

    /// <summary>
    /// Shows the current and next level icons and the answered count over rolling_value, for
    /// example 3 / 10.
    /// </summary>
    private void SetProgressInfo()
    {
        var lv_cur = UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "LV_cur_num");
        if (lv_cur != null)
        {
            EduManager.Instance.GetLVImageById(CurrentVData.current_level, lv_cur.transform.GetComponent<Image>());
        }
        var lv_next = UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "LV_next_num");
        if (lv_next != null)
        {
            EduManager.Instance.GetLVImageById(CurrentVData.upgrade_level, lv_next.transform.GetComponent<Image>());
        }
        UIManager.Instance.Txt(PanelEnum.VideoQuestionPanel, "Percent", CurrentVData.answered_amount.ToString() + " / " + CurrentVData.rolling_value.ToString());
    }

    /// <summary>
    /// Returns the original index of the option with this text, the first one when texts repeat, or
    /// 0 when none matches.
    /// </summary>
    private int GetRealAnswerId(string data)
    {
        foreach (KeyValuePair<int, string> item in ReorderAnswers)
        {
            if (item.Value.Equals(data))
            {
                return item.Key;
            }
        }
        return 0;
    }

    //点击选项
    private void OnAnswerClick(int id)
    {
        // id is the position given in CreateOptionQuestion. Example: options A,B,C shuffled to
        // C,A,B; clicking item 0 reads text C, GetRealAnswerId gives 2, so SelectedAnswerId is 3.
        var item = AnswerItemList[id];
        if (item == null)
        {
            return;
        }

        SelectedAnswerId = GetRealAnswerId(item.text) + 1;

        var count = AnswerItemList.Count;
        // Only the item whose id matches gets SetEnabled(true); every other pooled item, including
        // ones left from a longer earlier question, gets false.
        for (int i = 0; i < count; i++)
        {
            var ans = AnswerItemList[i];
            if (ans.id == item.id)
            {
                ans.SetEnabled(true);
            }
            else
            {
                ans.SetEnabled(false);
            }
        }

        SetSubmitEnabled(true);
    }


    //回答提交
    private void OnSubmit(GameObject go)
    {
        List<string> answers;
        // A choice question sends the one-based option number as a single string; an input
        // question sends InputPage's answer list.
        if (CurrentQData.type == (int)QuestionType.selected)
        {
            answers = new List<string> { SelectedAnswerId.ToString() };
        }
        else
        {
            answers = InputPage.answers;
        }
        // Normal mode reports through a socket message for the quest; the other modes go through
        // AnswerVideoQuestion.
        if (questType == QuestType.Normal)
        {
            if (EduDataManager.Instance != null && EduManager.Instance != null && EduManager.Instance.questData != null)
            {
                // The shared questAnswerData object is filled in with the quest id and answers,
                // then sent.
                QuestAnsweredData questAnswer = EduDataManager.Instance.questAnswerData;
                questAnswer.quest_id = EduManager.Instance.questData.id;
                questAnswer.answer = answers;

                SocketManager.Instance.SendNetworkMessage<QuestAnsweredData>(questAnswer, WcOpenQuiz.answer, obj =>
                {
                    if (obj != null)
                    {
                        GetQuestAnswerData backData = obj.ReadObject<GetQuestAnswerData>();
                        if (backData != null)
                        {
                            if (backData.correct == 1)
                            {
                                // Example with three quest questions: a correct answer at index 0
                                // moves to index 1, shows 1/3 as 0.33, hides the items and fetches
                                // the next id; a correct answer at index 2 fills the bar, reports
                                // condition 0 as done and closes.
                                if(currentQuestionIndex < EduManager.Instance.questCurrentQuestionIndex.Count-1)
                                {
                                    currentQuestionIndex++;
                                    SetQuestQuestionProgress((currentQuestionIndex*1.0f)/(EduManager.Instance.questCurrentQuestionIndex.Count*1.0f));
                                    for (int i = 0; i < AnswerItemList.Count; ++i)
                                    {
                                        AnswerItemList[i].gameObject.SetActive(false);
                                    }
                                    EduDataManager.Instance.GetOpenQuestion(EduManager.Instance.questCurrentQuestionIndex[currentQuestionIndex], VideoQuestionCallback);
                                }
                                else
                                {
                                    SetQuestQuestionProgress(1);
                                    QuestCheckFinishAboutVideoQuestion(0);
                                    // For a share-type quest the branch NPC plane is also loaded
                                    // with the quest data before the panel closes.
                                    if (QuestMainManagement.Instance != null && QuestMainManagement.Instance.CheckQuestTargetTypeByID(questAnswer.quest_id, QuestTargetType.SHAREQUEST))
                                    {
                                        GameObject result = UIManager.Instance.LoadPlane(PanelEnum.BranchQuestNPCCheckQuestPlane, "CentreLayer");
                                        if (result != null)
                                        {
                                            BranchQuestNPCCheckQuestPlane branchQuestNPCCheckQuestPlane = result.GetComponent<BranchQuestNPCCheckQuestPlane>();
                                            if (branchQuestNPCCheckQuestPlane != null)
                                            {
                                                branchQuestNPCCheckQuestPlane.InitQuestContent(EduManager.Instance.questData, true);
                                            }
                                        }
                                    }
                                    OnClose(null);
                                }
                            }
                            else
                            {
                                // A wrong answer shows a tip whose first action does nothing,
                                // leaving the question open for another try, and whose second
                                // closes the panel.
                                TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this,PanelEnum.CommonTips, "2"), LanguangeEx.Lang(this, PanelEnum.CommonTips, "24"),
                                    () => { },
                                    () =>
                                    {
                                        OnClose(null);
                                    },
                                    "continue", "No", true, false, true, true, 0);
                            }

                        }
                    }
                    // The handler returns true whether or not a reply was read.
                    return true;
                });
            }
        }
        else
        {
            // The reply's level, answered count and progress are written into CurrentVData before
            // any mode-specific handling.
            EduDataManager.Instance.AnswerVideoQuestion(answers, CurrentVData.id, (_data) =>
            {
                if (_data != null)
                {
                    EventDispatcher.Instance.DispatchEvent(Quest.QuestWatchVideoType.answerVideoQuestion.ToString(), _data);
                    CurrentVData.current_level = _data.level;
                    CurrentVData.answered_amount = _data.answered;
                    CurrentVData.progress = _data.progress;
                    if (questType == QuestType.MentalNinja)
                    {
                        if (_data.correct == 1)
                        {
                            // QuestionCounter counts the question just answered; with
                            // AllQuestionAmount 3, the second correct answer shows 0.67 and
                            // fetches another, and the third reaches 3 and reports success.
                            SetQuestQuestionProgress(QuestionCounter * 1f / AllQuestionAmount);
                            if (QuestionCounter >= AllQuestionAmount)  // ->返回引导任务
                            {
                                QuestQuestionCallback?.Invoke(true);
                            }
                            else  // ->重新问答
                            {
                                for (int i = 0; i < AnswerItemList.Count; ++i)
                                {
                                    AnswerItemList[i].gameObject.SetActive(false);
                                }
                                GetQuestion(CurrentVData.id, 1);
                            }
                        }
                        else
                        {
                            // A wrong ninja answer lets the player keep trying the same question,
                            // or give up, which reports failure and closes.
                            TipsManager.Instance.ShowCommonTips(LanguangeEx.Lang(this, PanelEnum.CommonTips, "2"), LanguangeEx.Lang(this, PanelEnum.CommonTips, "24"), () =>
                            {
                            }, () =>
                            {
                                QuestQuestionCallback?.Invoke(false);
                                OnClose(null);
                            }, "continue", "No", true, false, true, true, 0);
                        }
                    }
                    else
                    {
                        // A level-up copies the next level's target, count and hit rate, redraws
                        // the bar and info and shows the popup, and only then zeroes the answered
                        // count and progress for the new level.
                        if (_data.is_upgrade == 1)
                        {
                            CurrentVData.upgrade_level = _data.upgrade_level;
                            CurrentVData.rolling_value = _data.upgrade_rolling_value;
                            CurrentVData.hit_rate = _data.upgrade_hit_rate;

                            ProgressItem.SetProgressBar(CurrentVData);
                            SetProgressInfo();

                            SetUpgradePopup(_data);

                            CurrentVData.answered_amount = 0;
                            CurrentVData.progress = 0;
                        }
                        else
                        {
                            if (_data.correct == 1)
                            {
                                SetCorrectPopup(_data);
                            }
                            else
                            {
                                SetFailurePopup(_data);
                            }
                        }
                        // Items are hidden after any video-mode reply; the popup buttons then
                        // fetch the next question or leave.
                        for (int i = 0; i < AnswerItemList.Count; ++i)
                        {
                            AnswerItemList[i].gameObject.SetActive(false);
                        }

                    }
                }
                else
                {
                    Debug.LogWarning("answered question Error!");
                }
            });
        }
        // Turned off right after the send, before any reply arrives; a new selection or input
        // turns it back on.
        SetSubmitEnabled(false);
    }

    private void QuestCheckFinishAboutVideoQuestion(int index)
    {
        // Only in Normal mode: sends a finish request for the quest condition at index with value
        // 1, with the reply going to ChangeMainQuestProgress, then closes the panel even when no
        // quest data exists.
        if (questType == QuestType.Normal)
        {
            var request = new SocktProtocol.FinishTaskRequest();
            if (EduManager.Instance.questData != null)
            {
                request.target_id = EduManager.Instance.questData.conditions[index].target_id;

                request.user_id = UserManager.current.ID;
                request.target_type = EduManager.Instance.questData.conditions[index].target_type;
                request.value = 1;
                request.quest_id = EduManager.Instance.questData.id;
                SocketManager.Instance.SendNetworkMessage(request, WcQuestSystem.checkPoint, QuestMainManagement.Instance.ChangeMainQuestProgress);
            }
            OnClose(null);
        }
        else
        {
            return;
        }
    }

    //回答错误Popup
    private void SetFailurePopup(AnsweredBackData _data)
    {
        // Shows the failure popup with its reward. Retry fetches a new question for the same
        // video, while the watch button closes the panel and opens the video player for it.
        PopFailure.SetActive(true);
        EduDataManager.Instance.SetReward(PopFailure, _data.reward);

        //再次挑战按钮
        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "BtnTryAginCChallage", this, UIEventType.mouseClick, (e) =>
        {
            PopFailure.SetActive(false);
            GetQuestion(CurrentVData.id);
        });

        //观看视频Btn
        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "BtnWatchMovieCChallege", this, UIEventType.mouseClick, e =>
        {
            PopFailure.SetActive(false);
            OnClose(null);
            EduManager.Instance.OpenVideoPlayerPanel(CurrentVData.id);
        });
    }


    private void SetCorrectPopup(AnsweredBackData _data)
    {
        // Shows the success popup, plays its scale tween, redraws its bar from the updated
        // CurrentVData and sets the reward; OK fetches the next question.
        PopSucceed.SetActive(true);
        PopSucceed.GetComponentInChildren<TweenAutouScale>().isPlay = true;

        var progressBar = PopSucceed.GetComponentInChildren<SetProgressItem>();
        if (progressBar != null)
        {
            progressBar.SetProgressBar(CurrentVData);
        }
        EduDataManager.Instance.SetReward(PopSucceed, _data.reward);

        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "BtnSucceedOk", this, UIEventType.mouseClick, (e) =>
        {
            PopSucceed.SetActive(false);
            GetQuestion(CurrentVData.id);
        });
    }


    //回答正解Popup
    private void SetUpgradePopup(AnsweredBackData _data)
    {
        // Numbering restarts for the new level, and the success popup is hidden in case it was
        // shown.
        QuestionCounter = 0;
        PopSucceed.SetActive(false);
        PopUpgrade.SetActive(true);

        var ani = PopUpgrade.transform.Find("levelTo");
        if (ani != null)
        {
            ani.GetComponentInChildren<TweenAutouScale>().isPlay = true;
        }

        var progressBar = PopUpgrade.GetComponentInChildren<SetProgressItem>();
        if (progressBar != null)
        {
            progressBar.SetProgressBar(CurrentVData);
        }

        var levelTo = PopUpgrade.transform.Find("levelTo");
        SetLevelUpInfo(levelTo, _data.level);
        EduDataManager.Instance.SetReward(PopUpgrade, _data.reward);

        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "BtnUpgradeOk", this, UIEventType.mouseClick, (e) =>
        {
            PopUpgrade.SetActive(false);
            // At the maximum level the completion popup replaces further questions.
            if (CurrentVData.current_level >= CurrentVData.max_level)
            {
                PopCompleteLevel.SetActive(true);
                SetCompleteInfo(PopCompleteLevel.transform, CurrentVData.current_level);
            }
            else
            {
                GetQuestion(CurrentVData.id);
            }
        });
    }


    //问答可解题数满
    private void SetAnsweredAllForTodayPopup()
    {
        // Hides the quiz and title bar behind the daily-limit popup. Yes restores them and builds
        // the already-fetched question, then sets IsGoonAnswerQuestions so later flagged questions
        // pass straight through; No closes.
        PopAnseredAllForToday.SetActive(true);
        UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "QuestionPanel", false);
        UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "TitleBar", false);

        //回答再次出题
        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "BtnAnsweredAllYes", this, UIEventType.mouseClick, (e) =>
        {
            PopAnseredAllForToday.SetActive(false);
            UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "QuestionPanel", true);
            UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "TitleBar", true);
            CreateQuestionList();
            IsGoonAnswerQuestions = true;
        });

        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "BtnAnsweredAllNo", this, UIEventType.mouseClick, (e) =>
        {
            PopAnseredAllForToday.SetActive(false);
            OnClose(null);
        });
    }

    private void SetCompleteInfo(Transform parent, int lv)
    {
        // parent only guards against null; the level is looked up under PopCompleteLevel itself.
        // OK closes the panel and opens the video list.
        if (parent == null)
        {
            return;
        }

        var level = PopCompleteLevel.transform.Find("Level");
        var levelText = level.GetComponentInChildren<Text>();
        if (levelText != null)
        {
            EduManager.Instance.CreateLevelIconAndText(lv, levelText, level.GetComponent<Image>());
        }

        UIManager.Instance.AddMEvt(PanelEnum.VideoQuestionPanel, "BtnFinishedOk", this, UIEventType.mouseClick, (e) =>
        {
            PopCompleteLevel.SetActive(false);
            OnClose(null);
            EduManager.Instance.OpenVideoListPanel();
        });
    }

    private void SetLevelUpInfo(Transform levelGO, int lv_to)
    {
        // Does nothing when the transform or its SetLevelItem is missing.
        if (levelGO == null)
        {
            return;
        }

        var item = levelGO.GetComponent<SetLevelItem>();
        if (item != null)
        {
            item.InitItem(lv_to);
        }
    }

    private void SetSubmitEnabled(bool _bool)
    {
        // BtnSubmit must already be cached by Init when this runs.
        BtnSubmit.GetComponent<Button>().interactable = _bool;
    }

    /// <summary>
    /// Cached once per component; when a lookup fails, the show and hide code falls back to setting
    /// the object by name through UIManager.
    /// </summary>
    Slider sProgress;
    Text tProgress;
    private void InitQuestQuestionPlane()
    {
        if (sProgress == null)
        {
            GameObject progressBar = UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "questionProgressBar");
            if (progressBar != null)
            {
                sProgress = progressBar.GetComponent<Slider>();
            }
        }
        if (tProgress == null)
        {
            GameObject progressNum = UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "questionNum");
            if (progressNum != null)
            {
                tProgress = progressNum.GetComponent<Text>();
            }
        }

        SetQuestQuestionProgress(0);
    }
    private void SetQuestQuestionPlane(bool value)
    {
        if (sProgress != null)
        {
            sProgress.gameObject.SetActive(value);
        }
        else
        {
            UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "questionProgressBar", value);
        }
        if (tProgress != null)
        {
            tProgress.gameObject.SetActive(value);
        }
        else
        {
            UIManager.Instance.SetActive(PanelEnum.VideoQuestionPanel, "questionNum", value);
        }
    }
    private void SetQuestQuestionProgress(float prograess)
    {
        // Rounds to two decimals away from zero, so 2/3 becomes 0.67 and 0.125 becomes 0.13; the
        // slider takes that value and the text shows it times 100 with a percent sign.
        prograess = (float)Math.Round(prograess, 2, MidpointRounding.AwayFromZero);
        if (sProgress != null)
        {
            sProgress.value = prograess;
        }
        if (tProgress != null)
        {
            tProgress.text = (prograess * 100) + "%";
        }
    }
}
