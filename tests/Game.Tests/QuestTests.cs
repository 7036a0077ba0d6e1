using System.Reflection;
using Quest;
using SocktProtocol.WcQuestSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The quests of the world, from the server stand-in's quests.json: the main line's quest
/// accepted, its building's trigger, progress from the game's events, the show-room check point.
/// </summary>
public class QuestTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public QuestTests(WorldFixture app)
    {
        this.app = app;
        app.RunUntil(() => Quest(101) != null && Quest(101).StatusData.status != QuestStatus.START, 30);
    }

    static QuestConfigData Quest(int id)
    {
        return QuestProcess.configData == null ? null : QuestProcess.configData.GetData(id);
    }

    [Fact]
    public void TheLinesQuestIsAcceptedAndItsBuildingsTriggerShowsUntilTheTargetHasNoData()
    {
        Assert.True(app.ServerGot("\"cmd\":\"WcQuestSystem.acceptQuest\"", "\"quest_id\":101"));
        Assert.Equal(QuestStatus.PROGRESS, Quest(101).StatusData.status);
        var farms = new[] { new GameObject("Farm_42"), new GameObject("Farm_9") };
        foreach (var farm in farms)
        {
            var trigger = new GameObject("Trigger");
            trigger.transform.SetParent(farm.transform);
            trigger.SetActive(false);
            farm.AddComponent<QuestFarmCheck>().trigger = trigger.AddComponent<FindFarmTrigger>();
        }
        app.RunUntil(() => farms[0].transform.Find("Trigger").gameObject.activeSelf, 10);
        Player.Run(50, 10);
        Assert.False(farms[1].transform.Find("Trigger").gameObject.activeSelf);
        QuestFarmCheck.SetData(null);
        Assert.False(farms[0].transform.Find("Trigger").gameObject.activeSelf);
        foreach (var farm in farms)
        {
            Object.Destroy(farm);
        }
        Player.Run(1, 10);
        QuestReceiveProcess.ReceiveQuest(Quest(101));
    }

    [Fact]
    public void TheGamesEventsReachTheServerAndMoveTheQuestsOn()
    {
        EventDispatcher.Instance.DispatchEvent(QuestStallStandType.putItemInStallStand.ToString(), new QuestStallGoodsItemData { itemId = "5", amount = 3 });
        EventDispatcher.Instance.DispatchEvent(QuestVBGameCheckType.finishedGame.ToString());
        EventDispatcher.Instance.DispatchEvent(QuestWatchVideoType.watchVideo.ToString(), 7);
        app.RunUntil(() => Quest(201).StatusData.status == QuestStatus.FINISHED && Quest(102).StatusData.status == QuestStatus.FINISHED && Quest(202).StatusData.status == QuestStatus.FINISHED, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcBranchQuest.checkQuest\"", "\"quest_id\":201", "\"item_id\":\"5\"", "\"amount\":3"));
        Assert.True(app.ServerGot("\"cmd\":\"WcQuestSystem.checkPoint\"", "\"target_type\":270001", "\"quest_id\":102"));
        Assert.True(app.ServerGot("\"cmd\":\"WcBranchQuest.checkQuest\"", "\"quest_id\":202"));
    }

    [Fact]
    public void EnteringTheShowRoomChecksTheRanchQuestsPoint()
    {
        QuestReceiveProcess.ReceiveQuest(Quest(103));
        var showRoom = new GameObject("ShowRoom");
        showRoom.AddComponent<FindShowRoomTrigger>().modleID = 42;
        // The engine sends OnTriggerEnter when the player walks in; the stand-in simulates no physics.
        typeof(FindShowRoomTrigger).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(showRoom.GetComponent<FindShowRoomTrigger>(), null);
        Assert.False(showRoom.activeSelf);
        Assert.Null(QuestFarmCheck.data);
        app.RunUntil(() => Quest(103).StatusData.status == QuestStatus.FINISHED, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcQuestSystem.checkPoint\"", "\"target_type\":50002", "\"value\":42", "\"quest_id\":103"));
        Object.Destroy(showRoom);
        QuestReceiveProcess.ReceiveQuest(Quest(101));
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child.AddComponent<T>();
    }

    [Fact]
    public void TheJournalsLineListsItsQuestsAndARowInStartIsAccepted()
    {
        var lineObject = new GameObject("QuestLine3");
        var line = lineObject.AddComponent<QuestSystemPlane11.QuestSystemLineItem>();
        line.itemBtn = Child<Button>(lineObject, "itemBtn");
        line.selsetIcon = Child<Image>(lineObject, "selsetIcon").gameObject;
        line.icon = Child<Image>(lineObject, "icon");
        line.des = Child<Text>(lineObject, "des");
        line.progress = Child<Text>(lineObject, "progress");
        line.QuestContent = Child<RectTransform>(Child<RectTransform>(lineObject, "Content").gameObject, "QuestContent").gameObject;
        line.questItemPrefab = new GameObject("questItem");
        line.questItemPrefab.AddComponent<Button>();
        Child<Text>(line.questItemPrefab, "title");
        Child<Image>(line.questItemPrefab, "state");
        QuestSystemPlane11.QuestItemObjectData clicked = null;
        line.InitQuestLine(new QuestCategoryData { line_type = 3 }, true, data => clicked = data, go => { }, true);
        Player.Run(1, 10);
        Assert.Equal(1, line.QuestContent.transform.childCount);
        var row = line.QuestContent.transform.GetChild(0);
        Assert.Equal("Meet the mayor", row.GetComponentInChildren<Text>().text);
        row.GetComponent<Button>().onClick.Invoke();
        app.RunUntil(() => Quest(104).StatusData.status == QuestStatus.PROGRESS, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcQuestSystem.acceptQuest\"", "\"quest_id\":104"));
        Assert.Equal(104, clicked.data.id);
        Assert.Equal("Mayor", QuestReceiveProcess.npcName);
        Object.Destroy(lineObject);
        Object.Destroy(line.questItemPrefab);
    }

    [Fact]
    public void TheBranchPanelListsTheLinesQuestsAndHandsOnTheOneTapped()
    {
        var panel = UIManager.Instance.LoadPlane(PanelEnum.BranchQuestProcessPanel, "CentreLayer").GetComponent<QuestBranchProcessPanel>();
        panel.InitQuestBranchPlane(QuestBranchManagement.Instance.GetAllBranchQuestDataByType1(2));
        Assert.False(panel.loadingObj.activeSelf);
        Assert.Equal(2, panel.questContent.childCount);
        var row = panel.questContent.Find("questItem001");
        Assert.Equal("Watch a video", row.Find("title").GetComponent<Text>().text);
        object tapped = null;
        var listener = new object();
        EventDispatcher.Instance.AddEventListener("Quest_Item_change", listener, info => tapped = info.Data);
        row.Find("itemBtn").GetComponent<Button>().onClick.Invoke();
        EventDispatcher.Instance.RemoveAllEventListener(listener);
        Assert.Same(Quest(202), tapped);
        Player.Run(1, 10);
        panel.closeBtn.onClick.Invoke();
        Player.Run(1, 10);
        Assert.Null(UIManager.Instance.GetPlaneGameObject("BranchQuestProcessPanel"));
    }

    [Fact]
    public void ARewardCellShowsTheItemsIconAndAmount()
    {
        var cell = new GameObject("Reward").AddComponent<QuestRewardItem>();
        cell.icon = Child<Image>(cell.gameObject, "icon");
        cell.number = Child<Text>(cell.gameObject, "number");
        cell.InitRewardItem(Quest(101).rewards[0]);
        Assert.Equal("5", cell.number.text);
        Assert.NotNull(cell.icon.sprite);
        Object.Destroy(cell.gameObject);
    }
}
