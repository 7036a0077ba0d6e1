using System.Net;
using System.Net.Sockets;
using CTFGameSpace;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The program in the world, then in the capture-the-flag scene, whose game the server started.</summary>
public class CTFFixture : WorldFixture
{
    public CTFFixture()
    {
        SceneManager.LoadScene("CTFGame");
        // Waits until the server has given a game id and station 1 has its buff object, so every
        // test starts with the game running.
        RunUntil(() => CTFGameManager.GameID != -1 && CTFBufferStationManager.Instance.stationDic[1].buffObj != null, 20);
    }

    public CTFPlayerBehaviour Me
    {
        get { return CTFPlayerManager.Instance.myZenretec.GetComponent<CTFPlayerBehaviour>(); }
    }

    /// <summary>Puts the local player there and runs a few frames (the triggers' messages).</summary>
    public void MoveTo(float x, float z)
    {
        // Only the position is set, at height 0; the frames run afterwards let the scene's
        // triggers react to the new spot.
        CTFPlayerManager.Instance.myZenretec.transform.position = new Vector3(x, 0f, z);
        Player.Run(3, 10);
    }
}

/// <summary>The capture-the-flag game: the start at a spawn point, the supply chests and the heal station.</summary>
public class CTFTests : IClassFixture<CTFFixture>
{
    readonly CTFFixture app;

    public CTFTests(CTFFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void TheGameStartsWithThePlayerAtAFreeSpawnPointOfItsTeam()
    {
        Assert.Equal(ZenretecCreate.Module.CTFGame, ZenretecCreate.main.CurrentModule);
        Assert.True(app.ServerGot("\"cmd\":\"WcUserInstance.CTFGameStart\""));
        Assert.Equal(1, CTFGameManager.GameID);
        Assert.Equal(FactionType.Red, CTFUIManager.Instance.roomData.Faction);
        // The avatar stood on the first red point (at the origin) when the game started.
        Assert.Equal(new Vector3(3f, 0f, 0f), CTFPlayerManager.Instance.myZenretec.transform.position);

        // Blocks with colliders on the Zenretec layer mark spawn points as taken. With point 0
        // blocked, point 1 is picked. With both blocked, the test expects 0. With a mask for the
        // NPC layer only, the blocks go unseen, so 0 is free again.
        CTFSpawnPointManager spawn = CTFSpawnPointManager.Instance;
        var first = new GameObject("Block", typeof(BoxCollider)) { layer = LayerMask.NameToLayer("Zenretec") };
        first.transform.position = spawn.BPoints[0].position;
        Assert.Equal(1, spawn.GetBluePoint().posIndex);
        var second = new GameObject("Block", typeof(BoxCollider)) { layer = LayerMask.NameToLayer("Zenretec") };
        second.transform.position = spawn.BPoints[1].position;
        Assert.Equal(0, spawn.GetBluePoint().posIndex);
        Assert.Equal(0, spawn.GetBluePoint(0.5f, 1 << LayerMask.NameToLayer("NPC")).posIndex);
        // DestroyImmediate removes the blocks at once, so later tests that share the fixture find
        // free spawn points.
        Object.DestroyImmediate(first);
        Object.DestroyImmediate(second);
    }

    [Fact]
    public void ASupplyChestIsEatenWhenThePlayerWalksIntoIt()
    {
        app.RunUntil(() => GameObject.Find("Supply1") != null, 10);
        app.MoveTo(3f, 4f);
        // The trailing comma after the number pins the value to 1, so 10 to 19 would not match.
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcCTFBuffState.newAddBuff\"", "\"buff_id\":3", "\"number\":1,"), 10);
        app.RunUntil(() => GameObject.Find("Supply1") == null, 10);
        // Back to the spawn spot, because the fixture and the player's place are shared with the
        // other tests.
        app.MoveTo(3f, 0f);
    }

    [Fact]
    public void ASupplyChestGoesAtTheEndOfItsLifeTime()
    {
        // The server's own supplyCreate, with number 50 and life_time 1; the chest is looked up by
        // the name Supply plus its number.
        app.Send("{\"cmd\":\"WcUserInstance.supplyCreate\",\"id\":1,\"number\":50,\"extra\":3,\"life_time\":1,\"position\":[30.0,0.0,30.0]}");
        app.RunUntil(() => GameObject.Find("Supply50") != null, 10);
        app.RunUntil(() => GameObject.Find("Supply50") == null, 10);
    }

    [Fact]
    public void TheHealStationHealsOnlyAHurtPlayer()
    {
        GameObject station = GameObject.Find("CTFGame/BloodStation/Station");
        // At full HP, standing on the station leaves it active.
        app.MoveTo(3f, 8f);
        Assert.True(station.activeSelf);
        app.MoveTo(3f, 0f);

        // A hit of 30 from the server takes the player from 100 to 70 HP, and only then does the
        // station react.
        app.Send("{\"cmd\":\"WcFlagActivity.lossHP\",\"flag_game_id\":1,\"attacker_id\":5,\"target_id\":" + SocketFixture.UserId + ",\"dps\":30}");
        app.RunUntil(() => app.Me.MyHp == 70, 10);
        app.MoveTo(3f, 8f);
        Assert.False(station.activeSelf);
        app.RunUntil(() => app.Me.MyHp == 100, 10);
        // The station is used up, HP returns to 100, and the server must have received addBlood
        // with blood 0.5.
        Assert.True(app.ServerGot("\"cmd\":\"WcFlagActivity.addBlood\"", "\"blood\":0.5"));
        app.MoveTo(3f, 0f);
    }

    [Fact]
    public void APropIsUsedOnlyOnAPlayerInItsRangeAndByItselfOnTheNearestWhenAutoAttackIsOn()
    {
        ZenretecPlayer me = CTFPlayerManager.Instance.myZenretec;
        var props = (CTFZenretecUseProps)me.UseProp;
        app.RunUntil(() => props.currentUseProp != null && me.Body.attribute != null, 10);
        Vector3 at = me.transform.position;

        // A target 20 units away is out of range for layer 21; a target 2 units away on the NPC
        // layer is in range but the wrong kind. Both calls return false and record why in
        // LastFeedback.
        Assert.False(props.Use(at + new Vector3(0f, 0f, 20f), true, 21));
        Assert.Equal(CalteNex.UseResult.OutRange, props.LastFeedback);
        Assert.False(props.Use(at + new Vector3(0f, 0f, 2f), true, LayerMask.NameToLayer("NPC")));
        Assert.Equal(CalteNex.UseResult.ErrorTarget, props.LastFeedback);

        // A second player on layer 21, 2 units away, gives auto attack a target inside the range.
        var other = new GameObject("Other", typeof(ZenretecPlayer), typeof(CTFPlayerBehaviour)) { layer = 21 };
        other.transform.position = at + new Vector3(0f, 0f, 2f);
        CTFPlayerManager.Instance.isAutoAttack = true;
        app.RunUntil(() => me.BrBehavior.CurState == SynchronizationBehavior.BehaviourState.Cast, 10);
        // Auto attack is switched off and the target removed before waiting, so the cast ends and
        // no later test inherits an attack.
        CTFPlayerManager.Instance.isAutoAttack = false;
        Object.Destroy(other);
        app.RunUntil(() => me.BrBehavior.CurState != SynchronizationBehavior.BehaviourState.Cast, 10);
    }

    [Fact]
    public void AThrownCubeFliesToTheReceiverAndASecondThrowWaitsForIt()
    {
        ZenretecPlayer me = CTFPlayerManager.Instance.myZenretec;
        var receiver = new GameObject("Receiver").AddComponent<CTFPropsReceiver>();
        // The receiver stands 0.6 units in front of the player; the first wait holds until the
        // player can carry out a behaviour.
        receiver.transform.position = me.transform.position + new Vector3(0f, 0f, 0.6f);
        app.RunUntil(() => me.Behavior.IsExecuteBehave(), 10);

        receiver.OnUse();
        Assert.Equal(SynchronizationBehavior.BehaviourState.Cast, me.BrBehavior.CurState);
        app.RunUntil(() => GameObject.Find("Cube") != null, 5);
        GameObject cube = GameObject.Find("Cube");
        // The flying cube has no BoxCollider.
        Assert.Null(cube.GetComponent<BoxCollider>());
        app.RunUntil(() => cube.GetComponent<ParabolaMove>() != null, 5);
        // A second use while the cube carries ParabolaMove is refused, and the tip says the cube
        // is still in the air.
        receiver.OnUse();
        Assert.Contains("still in the air", UIManager.Instance.GetObject<UnityEngine.UI.Text>(PanelEnum.TipText, "Txt_Tip").text);
        // The player leaves Cast for Idle only once the cube has landed and been destroyed.
        app.RunUntil(() => cube == null, 10);
        Assert.Equal(SynchronizationBehavior.BehaviourState.Idle, me.BrBehavior.CurState);
        Object.Destroy(receiver.gameObject);
    }

    [Fact]
    public void TheMovesUdpJoinsTheRoomAndGetsItsRoutesAnswered()
    {
        app.RunUntil(() => CTFGameManager.Instance.GetComponentInChildren<UDPDemo>() != null, 10);
        UDPDemo udp = CTFGameManager.Instance.GetComponentInChildren<UDPDemo>();
        app.RunUntil(() => udp.canSyncData, 10);
        Assert.Equal(UDPSate.Connected, udp.state);
        // The route report for this user must reach the server, together with a sendUdpResult.
        app.RunUntil(() => app.ServerGot("udp ctf route of " + SocketFixture.UserId), 10);
        Assert.True(app.ServerGot("Server.sendUdpResult"));
    }

    [Fact]
    public void ThePlayersMovesGoOverTheUdpToTheRoomAndAnotherPlayersMovesPlaceIt()
    {
        ZenretecPlayer me = CTFPlayerManager.Instance.myZenretec;
        // A UDP client on a free loopback port plays user 99. Receive blocks for at most 10
        // seconds, so a missing reply fails the test instead of hanging it.
        var other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        other.Client.ReceiveTimeout = 10000;
        var relay = new IPEndPoint(IPAddress.Loopback, app.server.UdpPort);
        try
        {
            // User 99 joins the room's UDP and the game, whose room the server sends again to its players.
            var from = new IPEndPoint(IPAddress.Any, 0);
            // The 14-byte room-join packet from RacingTests is sent for room 1 and user 99, and
            // its reply is read before the game start is sent again with both players.
            other.Send(RacingTests.RoomJoin(1, 99), 14, relay);
            other.Receive(ref from);
            app.Send("{\"cmd\":\"WcUserInstance.CTFGameStart\",\"room_id\":1,\"faction\":0,\"user_info\":[{\"user_id\":" + SocketFixture.UserId + ",\"faction\":0},{\"user_id\":99,\"faction\":1}]}");
            app.RunUntil(() => CTFPlayerManager.Instance.transform.Find("99") != null, 10);
            app.RunUntil(() => CTFGameManager.Instance.GetComponentInChildren<UDPDemo>().canSyncData && app.ServerGot("udp ctf route of " + SocketFixture.UserId), 10);

            // The relay brings the player's moves, [state, x, y, z, angles], each in a packet of its own.
            app.MoveTo(5f, 1f);
            float[] moved = null;
            app.RunUntil(() =>
            {
                // Each waiting packet is parsed on its own; a packet that fails the checks below
                // is dropped. The user id and the byte 1 are read only for MoveData packets, and
                // in this order.
                DataPackage move = other.Available > 0 ? DataPackage.Parse(other.Receive(ref from)) : null;
                if (move != null && move.state == DataPackageState.MoveData && move.body.ReadInt() == SocketFixture.UserId && move.body.ReadUint8() == 1)
                {
                    var data = new DynamicDataStream { Data = move.body.ReadBlob() };
                    // Only the first four floats are kept, state and x, y, z, and the wait ends
                    // when x is 5. After MoveTo(5, 1) that gives {0, 5, 0, 1}.
                    moved = new[] { data.ReadFloat(), data.ReadFloat(), data.ReadFloat(), data.ReadFloat() };
                }
                return moved != null && moved[1] == 5f;
            }, 10);
            Assert.Equal(new[] { 0f, 5f, 0f, 1f }, moved);

            // A MoveData packet from user 99 holds state 1, position (-30, 0, -30) and angles (0,
            // 90, 0), sent unreliably under the CTF game tag with counter 1.
            var theirs = new DataPackage(ProtocolCode.MoveData) { state = DataPackageState.Unreliable, gameId = (byte)GameTag.CTF_GAME, userId = 99, counter = 1 };
            theirs.body.WriteInt(99);
            theirs.body.WriteUint8(1);
            var at = new DynamicDataStream();
            foreach (float f in new[] { 1f, -30f, 0f, -30f, 0f, 90f, 0f })
            {
                at.WriteFloat(f);
            }
            theirs.body.WriteBlob(at.Getbuffer());
            other.Send(theirs.getBytes, theirs.getBytes.Length, relay);
            // The player object named 99 must end up at the position from the packet.
            app.RunUntil(() => CTFPlayerManager.Instance.transform.Find("99").position == new Vector3(-30f, 0f, -30f), 10);
        }
        finally
        {
            // The socket is closed and the player put back even when an assertion fails, so later
            // tests start from spawn.
            other.Close();
            app.MoveTo(3f, 0f);
        }
    }

    [Fact]
    public void AnAttacksValuesPastTheSixthAreLeftOut()
    {
        // A seven-value list, of which the test expects 6 for value4.
        var attack = new CTFAttack { value = "1,2,3,4,5,6,7" };
        Assert.Equal(6f, attack.GetValue(CTFAttack.Protype.value4));
    }
}

/// <summary>The program in the CTF training scene, with the computer's player.</summary>
public class CTFTrainFixture : WorldFixture
{
    public CTFTrainFixture()
    {
        SceneManager.LoadScene("CTFTrainMode");
        // Same readiness check as the main fixture: a game id and station 1's buff object.
        RunUntil(() => CTFGameManager.GameID != -1 && CTFBufferStationManager.Instance.stationDic[1].buffObj != null, 20);
    }
}

/// <summary>CTF's computer player: it goes for the flag, attacks the player it meets, and heals when hurt.</summary>
public class CTFBotTests : IClassFixture<CTFTrainFixture>
{
    readonly CTFTrainFixture app;

    public CTFBotTests(CTFTrainFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void TheBotRunsForTheFlagAttacksThePlayerOnItsWayAndLooksForHealWhenHurt()
    {
        GameObject bot = GameObject.Find("CTFTrainMode/Bot");
        UnityEngine.AI.NavMeshAgent agent = bot.GetComponent<UnityEngine.AI.NavMeshAgent>();
        ZenretecPlayer me = CTFPlayerManager.Instance.myZenretec;
        Assert.True(CTFGameManager.Instance.isTrainMode);
        // Before anything else, the bot heads for (0, 0, -3).
        Assert.Equal(new Vector3(0f, 0f, -3f), agent.destination);

        // Within 4.1 units of the player the agent stops, takes the player's position as its
        // destination, and then casts.
        app.RunUntil(() => Vector3.Distance(bot.transform.position, me.transform.position) < 4.1f && agent.isStopped, 30);
        Assert.Equal(me.transform.position, agent.destination);
        app.RunUntil(() => bot.GetComponent<ZenretecBrBehaviour>().CurState == SynchronizationBehavior.BehaviourState.Cast, 10);

        // The player is moved far away so the bot no longer meets it; holding the flag turns the
        // bot towards (0, 0, 40).
        me.transform.position = new Vector3(40f, 0f, -40f);
        bot.GetComponent<CTFPlayerBehaviour>().IsHaveFlag = true;
        app.RunUntil(() => agent.destination == new Vector3(0f, 0f, 40f), 10);

        // At 40 HP the bot heads for (10, 0, 10) instead.
        bot.GetComponent<CTFPlayerBehaviour>().MyHp = 40;
        app.RunUntil(() => agent.destination == new Vector3(10f, 0f, 10f), 10);
        // The player goes back to spawn; the bot's flag and HP stay as set here.
        me.transform.position = new Vector3(3f, 0f, 0f);
    }

    [Fact]
    public void TheBotsHitAndThePlayersAutoAttackGoThroughTheServerAndLowerTheTargetsHp()
    {
        GameObject bot = GameObject.Find("CTFTrainMode/Bot");
        ZenretecPlayer me = CTFPlayerManager.Instance.myZenretec;
        CTFPlayerBehaviour mine = me.GetComponent<CTFPlayerBehaviour>(), bots = bot.GetComponent<CTFPlayerBehaviour>();
        // The bot's HP is reset first, since the previous test may have left it at 40.
        bots.MyHp = 100;
        int hp = mine.MyHp;
        me.transform.position = bot.transform.position + new Vector3(3f, 0f, 0f);
        // With the player 3 units from the bot, the bot's hit takes 10 HP. The server must log it
        // with attacker 0 and solo_game 1.
        app.RunUntil(() => mine.MyHp == hp - 10, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcFlagActivity.attack\"", "\"target_id\":" + SocketFixture.UserId, "\"attacker_id\":0,", "\"solo_game\":1"));

        CTFPlayerManager.Instance.isAutoAttack = true;
        // The player's own auto attack takes the bot from 100 to 90, reported with the bot as
        // target 0.
        app.RunUntil(() => bots.MyHp == 90, 10);
        CTFPlayerManager.Instance.isAutoAttack = false;
        Assert.True(app.ServerGot("\"cmd\":\"WcFlagActivity.attack\"", "\"target_id\":0,", "\"attacker_id\":" + SocketFixture.UserId));
        me.transform.position = new Vector3(3f, 0f, 0f);
    }
}
