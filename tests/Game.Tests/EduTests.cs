using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>The education videos and their quizzes, a quest's quiz and the help videos, from the server stand-in; the new player's guide.</summary>
public class EduTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public EduTests(WorldFixture app)
    {
        this.app = app;
    }

    static void Click(PanelEnum panel, string child)
    {
        UIManager.Instance.GetObject<Button>(panel, child).onClick.Invoke();
    }

    /// <summary>
    /// A child that does not exist counts as not shown, and activeInHierarchy also makes a child
    /// with a hidden parent count as hidden.
    /// </summary>
    static bool Shown(PanelEnum panel, string child)
    {
        GameObject go = UIManager.Instance.GetGameObject(panel, child);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>Picks the quiz's answer with this text, as the player's tap does.</summary>
    static void Answer(string text)
    {
        // First throws if no answer has this text. The answer is picked first and then submitted,
        // the same order as the player's taps.
        AnswerItem item = UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "Answers").GetComponentsInChildren<AnswerItem>().First(a => a.text == text);
        item.GetComponent<Button>().onClick.Invoke();
        Click(PanelEnum.VideoQuestionPanel, "QueSubmit");
    }

    [Fact]
    public void AVideoPlaysPausesForwardsAndEndsWithItsRewardThenItsQuizIsAnsweredRightAndWrong()
    {
        EduManager.Instance.OpenVideoListPanel();
        // Opening the list loads the video data; video 3 can only be opened once it is there.
        app.RunUntil(() => EduDataManager.Instance.GetVideoData(3) != null, 10);
        EduManager.Instance.OpenVideoPlayerPanel(3);
        VideoPlayer player = UIManager.Instance.GetObject<VideoPlayer>(PanelEnum.VideoPlayerPanel, "video");
        app.RunUntil(() => player.isPlaying, 10);
        Assert.EndsWith("/video/edu/plants.mp4", player.url);
        Assert.Equal("How plants grow", UIManager.Instance.GetObject<Text>(PanelEnum.VideoPlayerPanel, "VideoTitleName").text);
        Assert.True(ZenretecCreate.main.IsVideoPlaying);
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.VideoPlayerPanel, "ChineseText").text == "Plants need water and light.", 5);
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.VideoPlayerPanel, "ChineseText").text == "Roots grow in the soil.", 5);
        // Going backward from the second subtitle returns to the first.
        Click(PanelEnum.VideoPlayerPanel, "btnBackward");
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.VideoPlayerPanel, "ChineseText").text == "Plants need water and light.", 5);

        Click(PanelEnum.VideoPlayerPanel, "btnPause");
        double paused = player.time;
        // Frames run while paused leave the playing time unchanged.
        Player.Run(10, 10);
        Assert.Equal(paused, player.time);
        Assert.True(Shown(PanelEnum.VideoPlayerPanel, "btnPlay"));
        Click(PanelEnum.VideoPlayerPanel, "btnPlay");
        Click(PanelEnum.VideoPlayerPanel, "btnForward");
        // After play and forward the time is 4.0, compared to one decimal place.
        Assert.Equal(4.0, player.time, 1);

        app.RunUntil(() => Shown(PanelEnum.VideoPlayerPanel, "VideoFinished"), 10);
        // The end of the video reports the watched time for video 3 and shows a reward of x5.
        Assert.True(app.ServerGot("\"cmd\":\"WcTriviaVideo.uploadVideoWatchedTime\"", "\"video_id\":3"));
        Assert.Equal("x5", UIManager.Instance.GetObject<Text>(PanelEnum.VideoPlayerPanel, "RewardNum").text);
        Click(PanelEnum.VideoPlayerPanel, "BtnFinishedYes");

        app.RunUntil(() => Shown(PanelEnum.VideoQuestionPanel, "Answers") && UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "Answers").transform.childCount == 3, 10);
        // Once the quiz opens, the video panel is gone.
        Assert.Null(UIManager.Instance.GetGameObject(PanelEnum.VideoPlayerPanel, "video"));
        Assert.Equal("1. What does a plant need to grow?", UIManager.Instance.GetObject<Text>(PanelEnum.VideoQuestionPanel, "Question").text);
        Answer("Water and light");
        app.RunUntil(() => Shown(PanelEnum.VideoQuestionPanel, "PopSucceed"), 10);
        // The right answer is sent as ["1"] and shows the success pop-up.
        Assert.True(app.ServerGot("\"cmd\":\"WcTriviaVideo.answer\"", "\"answer\":[\"1\"]"));

        Click(PanelEnum.VideoQuestionPanel, "BtnSucceedOk");
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.VideoQuestionPanel, "Question").text == "2. Where do roots grow?", 10);
        Answer("In the air");
        app.RunUntil(() => Shown(PanelEnum.VideoQuestionPanel, "PopFailure"), 10);
        Click(PanelEnum.VideoQuestionPanel, "QueClose");
        app.RunUntil(() => UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "Answers") == null, 5);
    }

    [Fact]
    public void AQuestsQuizTakesAWrongAnswerThenTheRightOnesAndReportsTheQuestDone()
    {
        // The quest is set up by hand: quest 900 has a QUESTION target 501, and the quiz runs over
        // questions 501 and 502.
        EduManager.Instance.questData = new QuestConfigData { id = 900, conditions = new[] { new QuestTarget { target_type = (int)QuestTargetType.QUESTION, target_id = 501 } } };
        EduManager.Instance.questCurrentQuestionIndex = new List<int> { 501, 502 };
        UIManager.Instance.LoadPlane(PanelEnum.VideoQuestionPanel, LayerEnum.CentreLayer, false).GetComponent<VideoQuestionPanel>().Open(501);
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.VideoQuestionPanel, "Question").text == "1. How many legs has a cow?", 10);

        // A wrong answer shows the common tip, and the quiz stays on the question until the right
        // one is given.
        Answer("Two");
        app.RunUntil(() => UIManager.Instance.ActiveSelfPanel("CommonTips"), 10);
        Click(PanelEnum.CommonTips, "Btn_Ok");
        Answer("Four");
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.VideoQuestionPanel, "Question").text == "2. What does a cow give?", 10);
        // One of the two questions is done, so the progress reads 50%.
        Assert.Equal("50%", UIManager.Instance.GetObject<Text>(PanelEnum.VideoQuestionPanel, "questionNum").text);
        Answer("Milk");
        // After the last answer, the quest's checkpoint is sent for quest 900 with target 501, and
        // the quiz answer is sent as ["2"].
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcQuestSystem.checkPoint\"", "\"quest_id\":900", "\"target_id\":501"), 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcOpenQuiz.answer\"", "\"quest_id\":900", "\"answer\":[\"2\"]"));
        app.RunUntil(() => UIManager.Instance.GetGameObject(PanelEnum.VideoQuestionPanel, "Answers") == null, 5);
    }

    [Fact]
    public void TheHelpListPlaysAHelpVideoWithItsSubtitlesUntilItIsSkipped()
    {
        // The camera's field of view is saved so it can be compared once the help video closes.
        float fieldOfView = CameraController.main.m_Camera.fieldOfView;
        UIManager.Instance.LoadPlane(PanelEnum.RalteDexPlane, LayerEnum.CentreLayer, false);
        Transform content = UIManager.Instance.GetGameObject(PanelEnum.RalteDexPlane, "Content").transform;
        app.RunUntil(() => content.childCount == 2, 10);
        Assert.False(Shown(PanelEnum.RalteDexPlane, "Loading"));
        Player.Run(1, 10);

        content.GetChild(0).GetComponent<Button>().onClick.Invoke();
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.RalteDexVideoPanel, "Subtitle").text == "Dig a hole.", 10);
        Assert.Equal("Farming", UIManager.Instance.GetObject<Text>(PanelEnum.RalteDexVideoPanel, "Title").text);
        // While the help video plays, the camera's field of view is 1.
        Assert.Equal(1f, CameraController.main.m_Camera.fieldOfView);
        app.RunUntil(() => UIManager.Instance.GetObject<Text>(PanelEnum.RalteDexVideoPanel, "Subtitle").text == "Put the seed in.", 10);

        Click(PanelEnum.RalteDexVideoPanel, "Skip");
        app.RunUntil(() => UIManager.Instance.GetGameObject("RalteDexVideoPanel") == null, 5);
        // Skip closes the video panel and restores the saved field of view.
        Assert.Equal(fieldOfView, CameraController.main.m_Camera.fieldOfView);
        Click(PanelEnum.RalteDexPlane, "closeBtn");
        app.RunUntil(() => UIManager.Instance.GetGameObject("RalteDexPlane") == null, 5);
    }
    /// <summary>
    /// Loads the guide panel, sets its id and type, and runs one frame before it is used.
    /// </summary>
    static ZenretecGuidePanel OpenGuide(string id, ZenretecGuideManager.GuideType type)
    {
        ZenretecGuidePanel guide = UIManager.Instance.LoadPlane(PanelEnum.ZenretecGuidePanel, LayerEnum.CentreLayer, false).GetComponent<ZenretecGuidePanel>();
        guide.InitInfo(id, type);
        Player.Run(1, 10);
        return guide;
    }

    [Fact]
    public void TheGuidesChoiceOfTheFarmShowsTheWayThereAndAFailedHintTakesTheNetBack()
    {
        OpenGuide("g1", ZenretecGuideManager.GuideType.select);
        // The accept button stays hidden until a choice is made, and picking guide_4 marks only
        // that choice.
        Assert.False(Shown(PanelEnum.ZenretecGuidePanel, "AccetpBtn"));
        Click(PanelEnum.ZenretecGuidePanel, "guide_4");
        Assert.True(UIManager.Instance.GetGameObject(PanelEnum.ZenretecGuidePanel, "guide_4").transform.Find("selectTips").gameObject.activeSelf);
        Assert.False(UIManager.Instance.GetGameObject(PanelEnum.ZenretecGuidePanel, "guide_2").transform.Find("selectTips").gameObject.activeSelf);
        Click(PanelEnum.ZenretecGuidePanel, "AccetpBtn");
        Assert.True(Shown(PanelEnum.ZenretecGuidePanel, "ChoosePanel"));
        Assert.Equal("Go to the farm and plant seeds?", UIManager.Instance.GetObject<Text>(PanelEnum.ZenretecGuidePanel, "ChooseTxt").text);
        Assert.Equal("farm", UIManager.Instance.GetObject<Image>(PanelEnum.ZenretecGuidePanel, "ChoosePanel").sprite.name);

        Click(PanelEnum.ZenretecGuidePanel, "agreeBtn");
        // Agreeing starts a search with the key Farm.
        Assert.Equal("Farm", SearchMenuManager.Instance.currentInfo.searchkey);
        // The farm, known by name, is found through PointToModel's search: the server's farm at x -40.
        app.RunUntil(() => PointToModel.Guiding && GameObject.Find("Arrow(Clone)") != null, 10);
        // The arrow stands at the player and points along negative x, towards the farm.
        Assert.Equal(CharacterControl.main.me.transform.position, GameObject.Find("Arrow(Clone)").transform.position);
        Assert.True(GameObject.Find("Arrow(Clone)").transform.forward.x < -0.9f);
        PointToModel.main.DestroyArrow();
        Assert.False(Shown(PanelEnum.ZenretecGuidePanel, "ChoosePanel"));
        Assert.False(Shown(PanelEnum.ZenretecGuidePanel, "Guides"));
        Assert.Equal("Follow the arrow to the farm.", UIManager.Instance.GetObject<Text>(PanelEnum.ZenretecGuidePanel, "ShowTxt").text);
        Click(PanelEnum.ZenretecGuidePanel, "okBtn");
        app.RunUntil(() => UIManager.Instance.GetGameObject("ZenretecGuidePanel") == null, 5);

        var nets = new List<ZenretecGuideManager.GuideData>();
        // Collects each GuideData sent with SetNetProp; the listener is removed at the end of the
        // test.
        EventDispatcher.Instance.AddEventListener(CommonEventType.SetNetProp, this, info => nets.Add((ZenretecGuideManager.GuideData)info.Data));
        OpenGuide("g2", ZenretecGuideManager.GuideType.failed);
        Assert.Equal("The pirates got away. Try again with a new net.", UIManager.Instance.GetObject<Text>(PanelEnum.ZenretecGuidePanel, "ShowTxt").text);
        Click(PanelEnum.ZenretecGuidePanel, "okBtn");
        // Pressing OK on the failed hint sends exactly one net event, with isNewGuide false.
        Assert.False(Assert.Single(nets).isNewGuide);
        app.RunUntil(() => UIManager.Instance.GetGameObject("ZenretecGuidePanel") == null, 5);
        EventDispatcher.Instance.RemoveEventListener(CommonEventType.SetNetProp, this);
    }

    [Fact]
    public void TheGuidesPlantHintPutsTheArrowAtThePlayerTurnedToTheFarm()
    {
        Transform player = CharacterControl.main.me.transform;
        // The farm is placed 30 units along negative x and 5 units up from the player.
        Vector3 farm = player.position + new Vector3(-30f, 5f, 0f);
        ZenretecGuideManager.Instance.farmPos = new ZenretecGuideManager.Ve3 { x = farm.x, y = farm.y, z = farm.z };
        OpenGuide("g3", ZenretecGuideManager.GuideType.gotoFarm5);
        Click(PanelEnum.ZenretecGuidePanel, "okBtn");
        Player.Run(1, 10);
        try
        {
            Transform arrow = GameObject.Find("Arrow(Clone)").transform;
            Assert.Equal(player.position, arrow.position);
            // The arrow's forward is (-1, 0) in x and y to three places, so the farm's height does
            // not tilt it.
            Assert.Equal(-1f, arrow.forward.x, 3);
            Assert.Equal(0f, arrow.forward.y, 3);
        }
        finally
        {
            // farmPos is cleared and GPS disposed even if an assertion fails.
            ZenretecGuideManager.Instance.farmPos = null;
            GPSMgr.Instance.DisposeGps();
        }
    }

    [Fact]
    public void TheGuidesPlantHintWithNoFarmSaysSoUntilOkIsPressedAgain()
    {
        OpenGuide("g4", ZenretecGuideManager.GuideType.gotoFarm5);
        // With no farm, the first OK keeps the panel open and shows the no-farm text; only the
        // second OK closes it.
        Click(PanelEnum.ZenretecGuidePanel, "okBtn");
        Player.Run(1, 10);
        Assert.NotNull(UIManager.Instance.GetGameObject("ZenretecGuidePanel"));
        Assert.Equal("You have no farm yet. Build one first.", UIManager.Instance.GetObject<Text>(PanelEnum.ZenretecGuidePanel, "ShowTxt").text);
        Click(PanelEnum.ZenretecGuidePanel, "okBtn");
        app.RunUntil(() => UIManager.Instance.GetGameObject("ZenretecGuidePanel") == null, 5);
    }
}
