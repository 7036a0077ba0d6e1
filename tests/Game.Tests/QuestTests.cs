/*
 * Drives the quest system in the running world, shared by all these tests through WorldFixture. It
 * covers acceptance of the main-line quest, the building triggers shown for a quest's target, and
 * progress from dispatched game events. It also covers a check point reached by walking into a
 * trigger, and the journal line, branch panel and reward cell UIs. Statuses are read from
 * QuestProcess.configData, and what reached the server is checked with ServerGot. Tests that
 * change the current quest hand quest 101 back to QuestReceiveProcess at their end, so the shared
 * world stays as the next test expects.
 */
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
        // Every test first waits, for up to 30 s, until quest 101's config is loaded and its
        // status has left START.
        app.RunUntil(() => Quest(101) != null && Quest(101).StatusData.status != QuestStatus.START, 30);
    }

    static QuestConfigData Quest(int id)
    {
        // Null until the quest config has been loaded, which lets callers poll for it instead of
        // throwing.
        return QuestProcess.configData == null ? null : QuestProcess.configData.GetData(id);
    }

    [Fact]
    public void TheLinesQuestIsAcceptedAndItsBuildingsTriggerShowsUntilTheTargetHasNoData()
    {
        Assert.True(app.ServerGot("\"cmd\":\"WcQuestSystem.acceptQuest\"", "\"quest_id\":101"));
        Assert.Equal(QuestStatus.PROGRESS, Quest(101).StatusData.status);
        // The server's models bring the user's farm 42 and another's farm 9 into the world.
        app.RunUntil(() => Trigger(42) != null && Trigger(42).activeSelf && Trigger(9) != null, 10);
        // Fifty more frames pass before farm 9 is checked, so its trigger must stay hidden, not
        // merely start hidden.
        Player.Run(50, 10);
        Assert.False(Trigger(9).activeSelf);
        // Farm 9 going away must leave farm 42 registered, so SetData(null) still hides its trigger.
        GameObject farm9 = ModelManager.main.GetModel(9);
        ModelManager.main.DestroyModel(9);
        // A destroyed GameObject only compares equal to null once Unity has actually destroyed it,
        // so frames are pumped until then.
        app.RunUntil(() => farm9 == null, 10);
        QuestFarmCheck.SetData(null);
        Assert.False(Trigger(42).activeSelf);
        // Hands quest 101 back as the current quest for the tests that follow.
        QuestReceiveProcess.ReceiveQuest(Quest(101));
    }

    [Fact]
    public void TheGamesEventsReachTheServerAndMoveTheQuestsOn()
    {
        // Three kinds of event in one go: goods put on a stall stand, a finished game and a
        // watched video; each must lead to its own server message and finish its own quest.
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
        // The user's ranch 43 shows its show-room trigger, straight ahead of the player.
        app.RunUntil(() => Trigger(43) != null && Trigger(43).activeSelf, 10);
        // Pushing forward on the vertical axis walks the player into ranch 43's trigger, which
        // hides once it is entered.
        Input.SetAxis("Vertical", 1f);
        app.RunUntil(() => !Trigger(43).activeSelf, 10);
        Input.SetAxis("Vertical", 0f);
        // Entering the trigger also clears the farm-check data.
        Assert.Null(QuestFarmCheck.data);
        app.RunUntil(() => Quest(103).StatusData.status == QuestStatus.FINISHED, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcQuestSystem.checkPoint\"", "\"target_type\":50002", "\"value\":43", "\"quest_id\":103"));
        QuestReceiveProcess.ReceiveQuest(Quest(101));
    }

    /// <summary>The quest trigger of the world's model, or null while the model is not there.</summary>
    static GameObject Trigger(int modelId)
    {
        GameObject model = ModelManager.main.GetModel(modelId);
        // A model without a child named Trigger would throw here rather than return null.
        return model == null ? null : model.transform.Find("Trigger").gameObject;
    }

    [Fact]
    public void TheJournalsLineListsItsQuestsAndARowInStartIsAccepted()
    {
        var line = Object.Instantiate(Resources.Load<GameObject>("Perfabs/UI/QuestSystemLineItem")).GetComponent<QuestSystemPlane11.QuestSystemLineItem>();
        QuestSystemPlane11.QuestItemObjectData clicked = null;
        // Line type 3 holds a single quest; the click callback records the row's data so the test
        // can check which quest was handed on.
        line.InitQuestLine(new QuestCategoryData { line_type = 3 }, true, data => clicked = data, go => { }, true);
        Player.Run(1, 10);
        Assert.Equal(1, line.QuestContent.transform.childCount);
        var row = line.QuestContent.transform.GetChild(0);
        Assert.Equal("Meet the mayor", row.GetComponentInChildren<Text>().text);
        // Clicking a row whose quest is in START accepts it on the server and sets the quest's NPC
        // name.
        row.GetComponent<Button>().onClick.Invoke();
        app.RunUntil(() => Quest(104).StatusData.status == QuestStatus.PROGRESS, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcQuestSystem.acceptQuest\"", "\"quest_id\":104"));
        Assert.Equal(104, clicked.data.id);
        Assert.Equal("Mayor", QuestReceiveProcess.npcName);
        Object.Destroy(line.gameObject);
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
        // The listener is removed right after the tap, so the shared dispatcher does not keep
        // calling into this test.
        EventDispatcher.Instance.AddEventListener("Quest_Item_change", listener, info => tapped = info.Data);
        row.Find("itemBtn").GetComponent<Button>().onClick.Invoke();
        EventDispatcher.Instance.RemoveAllEventListener(listener);
        // The event carries the quest config itself, the same instance that Quest(202) returns.
        Assert.Same(Quest(202), tapped);
        Player.Run(1, 10);
        panel.closeBtn.onClick.Invoke();
        Player.Run(1, 10);
        // The panel's GameObject is gone one frame after the close click.
        Assert.Null(UIManager.Instance.GetPlaneGameObject("BranchQuestProcessPanel"));
    }

    [Fact]
    public void ARewardCellShowsTheItemsIconAndAmount()
    {
        var cell = Object.Instantiate(Resources.Load<GameObject>("Perfabs/UI/QuestRewardItem")).GetComponent<QuestRewardItem>();
        // Quest 101's first reward has an amount of 5 and an item whose icon sprite loads.
        cell.InitRewardItem(Quest(101).rewards[0]);
        Assert.Equal("5", cell.number.text);
        Assert.NotNull(cell.icon.sprite);
        Object.Destroy(cell.gameObject);
    }
}
