/*
 * Tests that drive the running game through a shared WorldFixture and check its world content:
 * chunk loading and the ore map, NPC walking, the quest panel, harvests, stalls, the booth quest,
 * balloon stations, pooled balloons and the mine elevator. Each test either calls game singletons
 * or sends server messages. It then polls with app.RunUntil until the expected state appears
 * within a limit, and reads what the fake server received through ServerGot or ReceivedSnapshot.
 * Every test in the class uses the same fixture and the same game, so a moved player, a reply
 * override or a static flag carries into later tests. Several tests put these back in finally
 * blocks.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The world's content: its chunks, the accepted quest's panel, the harvest, the stalls, the balloons and the mine elevator.</summary>
public class WorldContentTests : IClassFixture<WorldFixture>
{
    /// <summary>
    /// Shared by every test in this class, so any state a test leaves behind in the game is seen by
    /// the tests that run after it.
    /// </summary>
    readonly WorldFixture app;

    public WorldContentTests(WorldFixture app)
    {
        this.app = app;
    }

    /// <summary>
    /// The local player's transform. Tests that move the player put it back at the origin so later
    /// tests find the ground around it.
    /// </summary>
    static Transform Me()
    {
        return CharacterControl.main.me.transform;
    }

    /// <summary>
    /// Returns an empty string while the tip text object is absent, so the Contains checks simply
    /// keep polling instead of throwing.
    /// </summary>
    static string Tip()
    {
        Text tip = UIManager.Instance.GetObject<Text>(PanelEnum.TipText, "Txt_Tip");
        return tip == null ? "" : tip.text;
    }

    [Fact]
    public void TheChunksAroundThePlayerComeFromTheServersMapAndGoWhenThePlayerLeaves()
    {
        // The block just below the origin exists and the one above it does not, so the ground's
        // surface is at y = 0. The NPC and elevator checks rely on this.
        app.RunUntil(() => World.GetBlock(new Vector3(0.5f, -0.5f, 0.5f)) != null, 10);
        Assert.Null(World.GetBlock(new Vector3(0.5f, 0.5f, 0.5f)));
        Assert.Equal(0, World.GetDirtHeight(0, 0, 16));
        // The ore map: the chunk's tin ore (at 8, -1, 8) on its item, the top one of its column, and the
        // map drawn around the player into the minimap, a scene's tile to each column.
        var ores = World.GetChunk(0, -1, 0).GetComponent<OreMapItem>();
        Assert.Equal(1, ores.OreCount);
        Assert.True(OREManager.Instance.IsTopItem(Vector2.zero, ores));
        // Tin's colour array holds one entry per map cell, BlockSize squared of them: a BlockSize
        // of 16 would give 256.
        Assert.Equal(OREManager.Instance.BlockSize * OREManager.Instance.BlockSize, OREManager.Instance.ColorMap[(int)BlockSpace.BlockMixture.Tin].Length);
        app.RunUntil(() => MiniMap.Instance.OREUI.GetComponent<RawImage>().texture == OREManager.Instance.mapTexture2D, 10);

        // Moving 100 units away loads the far chunk and unloads the one at the origin. The asserts
        // below check both sides of that.
        Me().position = new Vector3(100f, 0f, 100f);
        app.RunUntil(() => World.GetBlock(new Vector3(100.5f, -0.5f, 100.5f)) != null, 10);
        Assert.Null(World.GetChunk(0, -1, 0));
        Assert.Null(World.GetBlock(new Vector3(0.5f, -0.5f, 0.5f)));

        // Back to the origin, and the test waits until the ground has loaded again so the next
        // test does not start in an empty world.
        Me().position = Vector3.zero;
        app.RunUntil(() => World.GetBlock(new Vector3(0.5f, -0.5f, 0.5f)) != null, 10);
    }

    [Fact]
    public void AWalkingNpcStaysOnTheGround()
    {
        app.RunUntil(() => AnimalMoveControl.instance.GetComponentInChildren<NPCMove>() != null, 10);
        Transform npc = AnimalMoveControl.instance.GetComponentInChildren<NPCMove>().transform;
        // The chunks test takes the ground away for a while, and the NPC falls or walks off; it starts
        // above its place here and walks (an idle NPC that had landed would not fall again).
        npc.position = new Vector3(6f, 1f, 6f);
        // Forcing Move makes it walk after it lands, which the distance check below waits for.
        npc.GetComponent<NPCMove>().SetNpcMove(NpcRoleBehavior.Move);
        // It lands on the ground's chunk, and, as the server's first finder, this client walks it.
        app.RunUntil(() => npc.GetComponent<CharacterController>().isGrounded && npc.position.y < 0.5f, 10);
        Assert.Equal(0f, npc.position.y, 3);
        // Moving more than one unit from where it landed shows that it is walking and not just
        // standing. The limit is longer because the walk may start late.
        app.RunUntil(() => Vector3.Distance(npc.position, new Vector3(6f, 0f, 6f)) > 1f, 90);
        Player.Run(30, 10);
        // Checked again after the extra run, so a walker that slid below the ground or rose off it
        // would fail here.
        Assert.Equal(0f, npc.position.y, 3);
        Assert.True(app.ServerGot("\"cmd\":\"WcAnimalPos.animalMoving\"", "\"model_name\":\"Farm/NpcMover\""));
        // When its move's time runs out on the ground, it stops, and the stop goes out: the last pose is Idle (1).
        // (The idle time keeps AnimalMoveControl from giving it a new behaviour meanwhile.)
        NPCMove move = npc.GetComponent<NPCMove>();
        app.RunUntil(() => move.behaviorState == NpcRoleBehavior.Run, 60);
        // The messages received so far are counted so that only the later ones, skipped past
        // below, can match the stop.
        int seen = app.server.ReceivedSnapshot().Length;
        move.idleTime = 100;
        // A move time of zero ends the current move on the next update. The large idle time holds
        // the NPC in the pose that follows.
        move.moveTotalTime = 0;
        // The pattern matches a pos_list for the mover whose last entry closes with ",1.0]]". The
        // [^}]* part keeps the match inside one message object.
        app.RunUntil(() => app.server.ReceivedSnapshot().Skip(seen).Any(r => Regex.IsMatch(r, "Farm/NpcMover\",\"pos_list\":\\[[^}]*,1\\.0\\]\\]")), 3);
    }

    [Fact]
    public void TheAcceptedQuestsPropertyPanelShowsItsNameAndConditionsUntilItIsClosed()
    {
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("QuestPropertyPanel") != null, 30);
        Assert.Equal("Visit your farm", UIManager.Instance.GetObject<Text>(PanelEnum.QuestPropertyPanel, "QuestName").text);
        Assert.Equal("COORDINATE_FARM 0/1", UIManager.Instance.GetObject<Text>(PanelEnum.QuestPropertyPanel, "Conditions").text);
        // Invokes the close button's listeners directly, as a click would, and then waits for the
        // panel to be removed.
        UIManager.Instance.GetObject<Button>(PanelEnum.QuestPropertyPanel, "closeBtn").onClick.Invoke();
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("QuestPropertyPanel") == null, 5);
    }

    [Fact]
    public void AHarvestShowsItsPopUpAndAsksForTheBag()
    {
        // Baseline count of inventory requests, so the wait below proves that a new one was sent
        // after the harvest.
        int asked = app.server.ReceivedSnapshot().Count(r => r.Contains("WcUserItemTrade.getInventoryByTime2"));
        // A fresh bag with no coins, so coins > 0 can only come from the inventory reply that
        // follows the harvest.
        Shop3DManager.BagData = new FenbeNex.BagData();
        // The spoil "10101_12" is read as item 10101 with amount 12. The tip and the local message
        // below both carry these two numbers.
        app.Send("{\"cmd\":\"WcWorldSystemMessage.getUnreadSpoil\",\"data\":[\"10101_12\"]}");
        app.RunUntil(() => Tip().Contains("You got Carrot x12"), 10);
        app.RunUntil(() => app.ServerGot("WcUserLocalMessage.sendMessageToLocal", "\"item_id\":\"10101\"", "\"12\""), 10);
        app.RunUntil(() => app.server.ReceivedSnapshot().Count(r => r.Contains("WcUserItemTrade.getInventoryByTime2")) > asked, 10);
        app.RunUntil(() => Shop3DManager.BagData.coins > 0, 10);
        // The pop-up has flown to the bag and gone.
        Assert.Null(GameObject.Find("Harvest"));
    }

    [Fact]
    public void AStallIsMadeBoughtFromAndRefusedWhenTheCoinsAreShort()
    {
        // Creating the local player's own stall must send addVendor for village 1.
        StallManager.main.ExistStall();
        app.RunUntil(() => app.ServerGot("WcVendor.addVendor", "\"village_id\":1"), 10);

        // A second client logged in as user 8 plays the seller. Disposing it at the end of the
        // block closes its connection.
        using (var seller = new ChatPeer(app.server.SocketPort, 8))
        {
            seller.Send("{\"cmd\":\"WcUserPos.join1\",\"user_id\":8}");
            seller.WaitFor("WcUserPos.join1");
            seller.Send("{\"cmd\":\"WcVendor.addVendor\",\"pos\":[5.0,0.0,5.0],\"euler\":[0.0,0.0,0.0],\"user_id\":8,\"village_id\":1}");
            // The stall's model id comes from the server's addVendor echo to the seller, filtered
            // to user 8's message.
            int stallId = (int)Newtonsoft.Json.Linq.JObject.Parse(seller.WaitFor("WcVendor.addVendor", "\"user_id\":8"))["model_id"];
            app.RunUntil(() => ModelManager.main.GetModel(stallId) != null, 10);
            Assert.Equal(new Vector3(5f, 0f, 5f), ModelManager.main.GetModel(stallId).transform.position);

            var stand = new GameObject("ZenretecStand").AddComponent<ZenretecStand>();
            // Each stock entry is a comma-separated string. The test reads its third field (index
            // 2): it is "5" for goods "0" and "2" for goods "1".
            seller.Send("{\"cmd\":\"WcVendor.updateStock1\",\"model_id\":" + stallId + ",\"stock\":[\"0,20001,5,10,u1\",\"1,20002,2,600,u2\"]}");
            app.RunUntil(() => stand.goods.Count == 2, 10);

            StallManager.main.BuyStock(0, stallId, 20001, 2, "u1");
            // Buying 2 of the first goods takes its third field from 5 to 3.
            app.RunUntil(() => stand.goods["0"][2] == "3", 10);
            // The seller must also see the buy confirmed with code 200.
            seller.WaitFor("WcVendor.buy", "\"code\":\"200\"");

            StallManager.main.BuyStock(1, stallId, 20002, 2, "u2");
            app.RunUntil(() => Tip().Contains("You don't have enough coins."), 10);
            // The refused buy leaves the second goods' count at 2.
            Assert.Equal("2", stand.goods["1"][2]);
            // The stand was made by this test, so it is destroyed here to keep it out of later
            // tests.
            Object.Destroy(stand.gameObject);
        }
    }

    [Fact]
    public void TheBoothQuestIsReportedOnceTheBoothHasStoodItsTime()
    {
        app.RunUntil(() => QuestMainManagement.Instance.GetMainQuestDataByID(105) != null, 20);
        // With exist 0, the existVendor1 reply for quest 105 only shows the no-booth tip.
        app.Send("{\"cmd\":\"WcVendor.existVendor1\",\"exist\":0,\"quest_id\":105}");
        app.RunUntil(() => Tip().Contains("You don't have a booth."), 10);

        // No stall yet: the booth's time starts anew and the stall is made; a second start
        // replaces the first one's countdown, so the quest is reported once.
        app.Send("{\"cmd\":\"WcVendor.existVendor\",\"exist\":0}");
        app.RunUntil(() => app.ServerGot("WcQuest.resetQuestStartTime"), 10);
        app.Send("{\"cmd\":\"WcVendor.existVendor\",\"exist\":0}");
        // Both starts must each reset the quest's start time before the single report is awaited.
        app.RunUntil(() => app.server.ReceivedSnapshot().Count(r => r.Contains("WcQuest.resetQuestStartTime")) == 2, 10);
        app.RunUntil(() => app.ServerGot("WcQuestSystem.checkPoint", "\"target_type\":110006", "\"value\":3"), 10);
        Player.Run(100, 10);
        // After a longer run there is still exactly one checkPoint for this target type, so the
        // second start did not add a second report.
        Assert.Equal(1, app.server.ReceivedSnapshot().Count(r => r.Contains("WcQuestSystem.checkPoint") && r.Contains("\"target_type\":110006")));
    }

    [Fact]
    public void AStationShowsItsOpenEntrancesAndNoneWhenTheServerAnswers409()
    {
        // Station 5 counts as ready once its E entrance is shown. It appears only after the
        // server's opening data has been applied.
        app.RunUntil(() => ModelManager.main.GetModel(5) != null && ModelManager.main.GetModel(5).transform.Find("E").gameObject.activeSelf, 20);
        Transform station = ModelManager.main.GetModel(5).transform;
        Assert.True(station.Find("N").gameObject.activeSelf);
        Assert.False(station.Find("S").gameObject.activeSelf);
        Assert.Equal(1, station.Find("N/Sign").GetComponent<BalloonSign>().cityId);
        app.Send("{\"cmd\":\"BalloonMove.updateElevator\",\"station_id\":5,\"elevator_id\":2,\"floor\":3}");
        app.RunUntil(() => station.Find("Elevator2").GetComponent<FireBalloonElevator>().floor == 3, 10);
        // The elevator's move time of 4 comes from its loaded config.
        Assert.Equal(4f, station.Find("Elevator2").GetComponent<FireBalloonElevator>().config.move_time);

        // The override is written and removed under a lock on the dictionary.
        lock (app.server.ApiReplies)
        {
            // From now on the server answers every getOpeningSituation with "409".
            app.server.ApiReplies["Balloon.getOpeningSituation"] = "409";
        }
        try
        {
            int asked = app.server.ReceivedSnapshot().Count(r => r.Contains("Balloon.getOpeningSituation"));
            // Turning the station off and on must make it ask again, and the wait below checks
            // that a new request went out.
            station.gameObject.SetActive(false);
            station.gameObject.SetActive(true);
            app.RunUntil(() => app.server.ReceivedSnapshot().Count(r => r.Contains("Balloon.getOpeningSituation")) > asked, 10);
            Player.Run(30, 10);
            // With a 409 answer, all four entrances are hidden, including N and E, which were
            // shown before.
            Assert.All(new[] { "N", "E", "S", "W" }, name => Assert.False(station.Find(name).gameObject.activeSelf));
        }
        finally
        {
            // Removing the override in finally gives later tests the normal answer even when an
            // assert above fails.
            lock (app.server.ApiReplies)
            {
                app.server.ApiReplies.Remove("Balloon.getOpeningSituation");
            }
        }
    }

    [Fact]
    public void ABalloonFliesInIsDestroyedAndIsUsedAgain()
    {
        // A speed of 6 shows that the balloon settings have been loaded, so the flight below uses
        // them.
        app.RunUntil(() => FireBalloon.SPEED_MOVE == 6f, 10);
        FireBalloonManager.main.BalloonFlyIn(1, new Vector3(0f, 50f, 0f), new Vector3(20f, 10f, 20f), 0.5f);
        Transform balloon = FireBalloonManager.main.GetBalloon(1);
        // The balloon must end exactly on its target point, not merely close to it.
        app.RunUntil(() => balloon.position == new Vector3(20f, 10f, 20f), 10);

        FireBalloonManager.main.DestroyFireBalloon(1);
        // Destroying a balloon removes its id from the manager at once, while the object itself is
        // deactivated only later.
        Assert.Null(FireBalloonManager.main.GetBalloon(1));
        app.RunUntil(() => !balloon.gameObject.activeSelf, 10);

        FireBalloonManager.main.BalloonFlyIn(2, new Vector3(0f, 50f, 0f), new Vector3(-20f, 10f, 20f), 0.5f);
        // The next fly-in reuses the same deactivated transform under the new id 2 and turns it on
        // again.
        Assert.Same(balloon, FireBalloonManager.main.GetBalloon(2));
        Assert.True(balloon.gameObject.activeSelf);
        // Destroyed again so that no balloon is left flying for later tests.
        FireBalloonManager.main.DestroyFireBalloon(2);
    }

    [Fact]
    public void TheMineElevatorCarriesThePlayerOpensAndClosesItsDoorAndIsLeft()
    {
        var elevator = Object.FindObjectOfType<MineElevatorController2>();
        var door = elevator.elevatorDoor;
        var car = elevator.elevatorMove;
        // Short move and door times keep the waits below within their limits.
        car.moveTime = 0.5f;
        door.openTime = 0.5f;
        int opened = 0, closed = 0;
        // Each door event passes true for open and false for close. The counts show that one full
        // open and close cycle happened.
        door.MineElevatorDoorEvent += open => { if (open) opened++; else closed++; };
        try
        {
            // The local player's role, which nothing in the build gives it yet.
            Me().GetComponent<ZenretecPlayer>().Attribute = new CharacterSpace.RoleAttribute { id = SocketFixture.UserId };
            // The car goes down once the mine's loading screen is over.
            app.RunUntil(() => car.transform.localPosition.y == -car.depth, 20);
            Me().position = car.transform.position;
            // Standing at the car's position puts the player inside the car.
            app.RunUntil(() => car.inElevator, 10);

            // Loaded again: the car comes up with the player, opens, closes, and goes down again.
            EventDispatcher.Instance.DispatchEvent(CommonEventType.MINEELEVATOR_LOADING_OVER);
            app.RunUntil(() => opened == 1 && closed == 1, 15);
            // The player rode up with the car: both are at the same height.
            Assert.Equal(car.transform.position.y, Me().position.y, 3);
            app.RunUntil(() => car.transform.localPosition.y == -car.depth, 10);
            // When the car goes down again, the player is carried to the car's depth below the
            // elevator's root.
            Assert.Equal(-car.depth, Me().position.y - elevator.transform.position.y, 3);

            Me().position = Vector3.zero;
            // Walking out of the car ends the 3D elevator view, leaves the player in the mine
            // world and puts the main panel on top.
            app.RunUntil(() => !MineElevatorMananger.in3d, 10);
            Assert.True(MineElevatorLoadingPlane.inMineWorld);
            Assert.False(elevator.cam.enabled);
            Assert.True(MineElevatorMananger.Instance.mainPlaneTop);
        }
        finally
        {
            // Restores the player, the role and both static flags even when an assert fails,
            // because other tests share this game.
            Me().position = Vector3.zero;
            Me().GetComponent<ZenretecPlayer>().Attribute = null;
            MineElevatorMananger.in3d = true;
            MineElevatorLoadingPlane.inMineWorld = false;
        }
    }
}
