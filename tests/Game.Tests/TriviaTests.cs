using Newtonsoft.Json.Linq;
using SocktProtocol.TrivialProtocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The trivia melee: its schedule from the server, joining and leaving through its tip, and its start.</summary>
public class TriviaTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public TriviaTests(WorldFixture app)
    {
        this.app = app;
    }

    static void Click(string plane, string child)
    {
        UIManager.Instance.GetObject<Button>(plane, child).onClick.Invoke();
    }

    [Fact]
    public void AMeleeIsScheduledJoinedCancelledJoinedAgainAndStartedByTheServer()
    {
        double unixNow = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        TimeTool.SetDeltaTime(unixNow);
        try
        {
            app.server.ScheduleMelee(JObject.Parse("{\"id\":7,\"start_in\":6,\"question_amount\":10,\"each_time\":15}"));
            UIManager.Instance.LoadPlane("Panel/GameTipsPlane", "TipsLayer", false);
            GameObject go = new GameObject("Melee");
            go.AddComponent<TrivialMeleeChallenge>();
            app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.nomal, 10);

            Click("GameTipsPlane", "meleeTipIcon");
            Assert.Equal("A trivia melee starts soon. Do you want to join?", UIManager.Instance.GetObject<Text>("TriviaNotice", "NoticeInfor").text);
            Click("TriviaNotice", "Btn_accept");
            app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.joined, 10);
            Assert.Null(UIManager.Instance.GetGameObject("TriviaNotice", "NoticeInfor"));

            Click("GameTipsPlane", "meleeTipIcon");
            Assert.Equal("You joined; the melee starts soon.", UIManager.Instance.GetObject<Text>("TriviaNotice", "NoticeInfor").text);
            Click("TriviaNotice", "Btn_accept");
            app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.nomal, 10);
            Assert.True(app.ServerGot("\"cmd\":\"WcTrivialGame.cancelMelee\"", "\"challenge_id\":7"));

            Click("GameTipsPlane", "meleeTipIcon");
            Click("TriviaNotice", "Btn_accept");
            app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.joined, 10);
            app.RunUntil(() => app.ServerGot("\"cmd\":\"WcTrivialGame.checkTimeIsUp\""), 15);
            Object.Destroy(go);
        }
        finally
        {
            TimeTool.SetDeltaTime(Time.realtimeSinceStartup);
        }
    }

    static Text Field(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<Text>();
    }

    [Fact]
    public void ARankingRowShowsThePlayersShortenedNameScoreTimeAndCoins()
    {
        GameObject go = new GameObject("Row");
        RankingListInfo row = go.AddComponent<RankingListInfo>();
        row.rankingNum = Field(go, "No");
        row.name = Field(go, "Name");
        row.correctNum = Field(go, "Correct");
        row.wrongNum = Field(go, "Rest");
        row.rewardCoins = Field(go, "Coins");
        row.Initilize(new RankingUserData { user_id = 123456, score = 8, rest_time = 12, rank_coins = 50 }, 2);
        Assert.Equal("2", row.rankingNum.text);
        Assert.Equal("8", row.correctNum.text);
        Assert.Equal("12", row.wrongNum.text);
        Assert.Equal(" x 50", row.rewardCoins.text);
        app.RunUntil(() => row.name.text != "", 10);
        Assert.Equal("user1234...", row.name.text);
        Object.Destroy(go);
    }
}
