using System.Reflection;
using Quest;
using SocktProtocol.WcQuestSystem;
using UnityEngine;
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
        EventDispatcher.Instance.DispatchEvent(QuestStallStandType.putItemInStallStand.ToString(), new QuestStallGoodsItemData { itemId = 5, amount = 3 });
        EventDispatcher.Instance.DispatchEvent(QuestVBGameCheckType.finishedGame.ToString());
        EventDispatcher.Instance.DispatchEvent(QuestWatchVideoType.watchVideo.ToString(), 7);
        app.RunUntil(() => Quest(201).StatusData.status == QuestStatus.FINISHED && Quest(102).StatusData.status == QuestStatus.FINISHED && Quest(202).StatusData.status == QuestStatus.FINISHED, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcBranchQuest.checkQuest\"", "\"quest_id\":201", "\"item_id\":5", "\"amount\":3"));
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
}
