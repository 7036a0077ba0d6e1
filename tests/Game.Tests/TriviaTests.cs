/*
 * Plays the trivia melee against the WorldFixture server. The test tells the server a schedule,
 * makes the world's TrivialMeleeChallenge ask for it again, and then polls GamePlayTrivialMelee's
 * state and startTime through app.RunUntil. Taps go through buttons that UIManager finds by plane
 * and child name. A ChatPeer on the server's socket port acts as a second player, and ScheduleAsks
 * counts the client's getLastMelee requests to see when it asks for the next schedule. Other tests
 * build a RankingListInfo row or the TriviaReward plane directly and check only what they show.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SocktProtocol.TrivialProtocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The trivia melee: its schedule from the server, joining and leaving through its tip, its start, questions and ranking.</summary>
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

    /// <summary>Schedules the melee on the server and has the world's TrivialMeleeChallenge ask for the melee
    /// again, as after a melee; returns once its tip counts down to it, on the clock that the start with the
    /// saved user set to the server's.</summary>
    void Schedule(string melee)
    {
        // Seconds since the Unix epoch. Adding start_in gives the start the client should settle
        // on. The one-second tolerance covers the gap between this reading and the client's
        // receipt of the schedule.
        double unixNow = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        app.server.ScheduleMelee(JObject.Parse(melee));
        // Makes the client send another getLastMelee request, so it picks up the schedule just
        // set.
        Object.FindObjectOfType<TrivialMeleeChallenge>().FinishChallengeAndInitilize();
        double start = unixNow + (double)JObject.Parse(melee)["start_in"];
        app.RunUntil(() => System.Math.Abs(GamePlayTrivialMelee.Instance.startTime - start) < 1, 10);
    }

    static string Shown(string plane, string child)
    {
        Text text = UIManager.Instance.GetObject<Text>(plane, child);
        // Returns null while the plane or child is absent, so pollers can wait for a question to
        // appear.
        return text == null ? null : text.text;
    }

    [Fact]
    public void AMeleeIsScheduledJoinedCancelledJoinedAgainStartedAndItsTwoPlayersSeeTheRankingOfTheirAnswers()
    {
        // Starts in 6 s and has two questions of 10 s each.
        Schedule("{\"id\":7,\"start_in\":6,\"question_amount\":2,\"each_time\":10}");
        // Scheduling alone does not join the player.
        Assert.Equal(TrivialChallengeState.nomal, GamePlayTrivialMelee.Instance.state);

        Click("GameTipsPlane", "meleeTipIcon");
        Assert.Equal("A trivia melee starts soon. Do you want to join?", UIManager.Instance.GetObject<Text>("TriviaNotice", "NoticeInfor").text);
        Click("TriviaNotice", "Btn_accept");
        app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.joined, 10);
        Assert.Null(UIManager.Instance.GetGameObject("TriviaNotice", "NoticeInfor"));

        // While joined, the tip offers to leave. Accepting sends cancelMelee for melee 7 and
        // returns the state to nomal.
        Click("GameTipsPlane", "meleeTipIcon");
        Assert.Equal("You joined; the melee starts soon.", UIManager.Instance.GetObject<Text>("TriviaNotice", "NoticeInfor").text);
        Click("TriviaNotice", "Btn_accept");
        app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.nomal, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcTrivialGame.cancelMelee\"", "\"challenge_id\":7"));

        Click("GameTipsPlane", "meleeTipIcon");
        Click("TriviaNotice", "Btn_accept");
        app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.joined, 10);
        // User 1005 joins the same melee as a second player and is disposed when the block ends.
        using (var other = new ChatPeer(app.server.SocketPort, 1005))
        {
            other.Send("{\"cmd\":\"WcTrivialGame.joinMelee\",\"challenge_id\":7}");
            other.WaitFor("WcTrivialGame.joinMelee");

            // The 20 s limit covers the 6 s countdown before the first question.
            app.RunUntil(() => Shown("TriviaQuestion", "Question") == "How many legs has a spider?", 20);
            Assert.True(app.ServerGot("\"cmd\":\"WcTrivialGame.checkTimeIsUp\""));
            Assert.Equal("Eight", UIManager.Instance.GetObject<AnswerItem>("TriviaQuestion", "Answer2").GetText.text);
            // Answer2 reads "Eight", and the check below finds it sent as answer 2 for question 1.
            Click("TriviaQuestion", "Answer2");
            app.RunUntil(() => Shown("TriviaQuestion", "Question") == "Which planet is nearest the sun?", 5);
            Click("TriviaQuestion", "Answer1");
            app.RunUntil(() => app.ServerGot("\"cmd\":\"WcTrivialGame.completeChallenge\"", "\"challenge_id\":7"), 5);
            Assert.True(app.ServerGot("\"cmd\":\"WcTrivialGame.answer\"", "\"question_id\":1", "\"answer\":2"));
            Assert.Null(UIManager.Instance.GetGameObject("TriviaQuestion", "Question"));

            // Taken before the ranking, so the last wait in this block can see the client ask for
            // the next schedule after the melee ends.
            int asks = ScheduleAsks();
            other.Send("{\"cmd\":\"WcTrivialGame.answer\",\"challenge_id\":7,\"question_id\":1,\"answer\":2,\"cost_time\":3}");
            // The other player gets both questions right in 3 + 4 = 7 s, which is the spend_time
            // the server reports.
            other.Send("{\"cmd\":\"WcTrivialGame.answer\",\"challenge_id\":7,\"question_id\":2,\"answer\":3,\"cost_time\":4}");
            other.Send("{\"cmd\":\"WcTrivialGame.completeChallenge\",\"challenge_id\":7,\"type\":1}");
            app.RunUntil(() => UIManager.Instance.GetGameObject("TriviaReward", "List") != null, 10);
            RankingListInfo[] rows = UIManager.Instance.GetGameObject("TriviaReward", "List").GetComponentsInChildren<RankingListInfo>();
            // The other player's two correct answers rank above the player's one. The 13 matches
            // two 10 s questions less the 7 s spent.
            Assert.Equal(new[] { "2", "1" }, rows.Select(row => row.correctNum.text));
            Assert.Equal("13", rows[0].wrongNum.text);
            Assert.Equal("1", Shown("TriviaReward", "Score"));
            Assert.Equal("x10", Shown("TriviaReward", "RankCoins"));
            Assert.Contains("\"user_id\":1005,\"total\":2,\"correct\":2,\"coins\":20,\"spend_time\":7", other.WaitFor("WcTrivialGame.realTimeIntegralMelee"));
            app.RunUntil(() => ScheduleAsks() > asks, 5);
        }
        // After the melee the client starts loading. The busy notice from 1005 then ends the
        // current game, while the reward plane stays open until it is cancelled.
        app.RunUntil(() => ZenretecCreate.main.IsLoading, 5);
        app.Send("{\"cmd\":\"WcUserStatus.notifyOppositeBusyNow\",\"sender_id\":1005,\"type\":1}");
        app.RunUntil(() => GameBase.instance.GetCurrentGame() == GameBase.GameType.no, 5);
        Assert.True(TriviaGame.instance.gameObject.activeSelf);
        Click("TriviaReward", "RewardCancel");
        app.RunUntil(() => UIManager.Instance.GetGameObject("TriviaReward", "List") == null, 5);
    }

    /// <summary>
    /// Builds a named child Text under the parent, standing in for a row's prefab fields.
    /// </summary>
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
        // The rank is passed in apart from the data. rest_time fills wrongNum, and the coins read
        // " x 50" here, unlike the reward plane's "x10".
        row.Initilize(new RankingUserData { user_id = 123456, score = 8, rest_time = 12, rank_coins = 50 }, 2);
        Assert.Equal("2", row.rankingNum.text);
        Assert.Equal("8", row.correctNum.text);
        Assert.Equal("12", row.wrongNum.text);
        Assert.Equal(" x 50", row.rewardCoins.text);
        // The name is filled only after frames run, so the test polls for it.
        app.RunUntil(() => row.name.text != "", 10);
        Assert.Equal("user1234...", row.name.text);
        Object.Destroy(go);
    }
    int ScheduleAsks()
    {
        // Counts the getLastMelee requests the server has received so far.
        return app.server.ReceivedSnapshot().Count(r => r.Contains("\"cmd\":\"WcTrivialGame.getLastMelee\""));
    }

    [Fact]
    public void AnEmptyScheduleIsAskedForAgainAndAJoinRefusedWithAnErrorCodeShowsItsTip()
    {
        // With no melee on the server, the client keeps asking. The test waits for at least two
        // more requests.
        app.server.ScheduleMelee(null);
        int asks = ScheduleAsks();
        Object.FindObjectOfType<TrivialMeleeChallenge>().FinishChallengeAndInitilize();
        app.RunUntil(() => ScheduleAsks() >= asks + 2, 10);

        double start = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds + 60;
        // The client finds melee 8 by asking again, without another FinishChallengeAndInitilize.
        app.server.ScheduleMelee(JObject.Parse("{\"id\":8,\"start_in\":60,\"question_amount\":10,\"each_time\":15}"));
        app.RunUntil(() => System.Math.Abs(GamePlayTrivialMelee.Instance.startTime - start) < 1, 10);
        Assert.Equal(TrivialChallengeState.nomal, GamePlayTrivialMelee.Instance.state);
        bool joinedElsewhere = false;
        // Joins directly over the socket, so the join through the tip later is refused, and the
        // notice says so while the state still becomes joined.
        SocketManager.Instance.SendNetworkMessage(new JObject { { "cmd", "WcTrivialGame.joinMelee" }, { "challenge_id", 8 } }, msg => joinedElsewhere = true);
        app.RunUntil(() => joinedElsewhere, 10);

        Click("GameTipsPlane", "meleeTipIcon");
        Click("TriviaNotice", "Btn_accept");
        app.RunUntil(() => GamePlayTrivialMelee.Instance.state == TrivialChallengeState.joined, 10);
        Assert.Equal("You have joined already.", UIManager.Instance.GetObject<Text>("TriviaNotice", "NoticeInfor").text);
    }

    [Fact]
    public void APromptCountsDownAndThenAnswersItself()
    {
        var answers = new List<bool>();
        TrivialNotice notice = TriviaGame.instance.ShowTriviaNotice("");
        // Counts down from 2 s. When it reaches 0 it answers true by itself, yet the prompt stays
        // open, so Refuse still adds false until CloseNotice.
        notice.TipsTwoBtn("Ready?", "Yes", TrivialNotice.NoticeBtnColor.Green, "No", TrivialNotice.NoticeBtnColor.Red, answers.Add, 2);
        Assert.Equal("2 s", notice.noticeTimer.text);
        app.RunUntil(() => notice.noticeTimer.text == "1 s", 3);
        app.RunUntil(() => answers.Count == 1, 5);
        Assert.Equal("0 s", notice.noticeTimer.text);
        Assert.True(answers[0]);
        Click("TriviaNotice", "Btn_refuse");
        Assert.Equal(new[] { true, false }, answers);
        TriviaGame.instance.CloseNotice();
    }

    [Fact]
    public void TheRankingsListEveryRowAndShowThePlayersOwnReward()
    {
        // Loads the reward plane directly, without a melee.
        GameObject plane = UIManager.Instance.LoadPlane("Panel/TriviaReward", "CentreLayer", false);
        plane.GetComponent<RewardRanking>().Initilize(new RankingListData
        {
            ranking_type = 1, win = 1,
            ranking_data = new List<RankingUserData>
            {
                new RankingUserData { user_id = 1005, score = 9, rest_time = 4, rank_coins = 30 },
                new RankingUserData { user_id = SocketFixture.UserId, score = 7, rest_time = 3, rank_coins = 20, total_coins = 120 },
                new RankingUserData { user_id = 1006, score = 2, rest_time = 1, rank_coins = 5 },
            },
        });
        RankingListInfo[] rows = UIManager.Instance.GetGameObject("TriviaReward", "List").GetComponentsInChildren<RankingListInfo>();
        Assert.Equal(new[] { "1", "2", "3" }, rows.Select(row => row.rankingNum.text));
        Assert.Equal(new[] { "9", "7", "2" }, rows.Select(row => row.correctNum.text));
        // The player's own entry is found by SocketFixture.UserId. Its rank_coins of 20 and
        // total_coins of 120 show as x20 and x120.
        Assert.Equal("x20", UIManager.Instance.GetObject<Text>("TriviaReward", "RankCoins").text);
        Assert.Equal("x120", UIManager.Instance.GetObject<Text>("TriviaReward", "TotalCoins").text);
        Assert.False(UIManager.Instance.GetGameObject("TriviaReward", "WinOrLoss").activeSelf);
        // The avatar sprite loads over later frames.
        app.RunUntil(() => UIManager.Instance.GetObject<Image>("TriviaReward", "ShowYourRewardAvatar").sprite != null, 10);

        Click("TriviaReward", "RewardCancel");
        app.RunUntil(() => UIManager.Instance.GetGameObject("TriviaReward", "List") == null, 5);
        // Closing this directly loaded plane starts no loading, unlike the close after a played
        // melee.
        Assert.False(ZenretecCreate.main.IsLoading);
    }
}
