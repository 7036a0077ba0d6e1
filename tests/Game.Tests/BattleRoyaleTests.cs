/*
 * Runs the battle royale match with one fixture shared by all tests of the class, exchanging
 * messages with the server through the world fixture's Send and ServerGot. The fixture loads the
 * scene and waits until the room's vehicles and the player's match data have arrived. Its helpers
 * place the player, ride the vehicle and let frames or game time pass. Its Dispose sets back the
 * global render settings the scene changed. Each test begins with Reset, so the tests can run in
 * any order.
 */
using System.Linq;
using CalteNex;
using MelvaVo;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The program in the world, then in the battle royale scene, as the menus would load it.</summary>
public class BattleRoyaleFixture : WorldFixture, System.IDisposable
{
    public BattleRoyaleFixture()
    {
        SceneManager.LoadScene("BattleRoyale");
        // The scene counts as ready only once the room's vehicles have made trigger entries and
        // the player has both its attribute and its match player. Vehicle indexes TriggerDic
        // directly and would throw before then.
        RunUntil(() => BRVehicleManager.Instance != null && BRVehicleManager.Instance.TriggerDic.Count > 0 && Me.Attribute != null && Me.BrPlayer != null, 30);
    }

    public ZenretecPlayer Me
    {
        get { return CharacterControl.Instance.me; }
    }

    public Transform Vehicle
    {
        // Indexed by the vehicle id as a string; the room's vehicle carries Vehicle_Id 40001. The
        // indexer throws if that entry is absent.
        get { return BRVehicleManager.Instance.TriggerDic["40001"]; }
    }

    public GameObject RideButton
    {
        get { return UIManager.Instance.GetGameObject("BattleRoyalGameUI.Btn_UseVehicle"); }
    }

    /// <summary>Puts the player at x (on the match's ground at x 0, y 61) and runs the frames that follow.</summary>
    public void MoveTo(float x)
    {
        // Setting the transform teleports the player; the frames run afterwards let the scene
        // react to the new place before the caller checks it.
        Me.transform.position = new Vector3(x, 61f, 0f);
        Player.Run(3, 10);
    }

    /// <summary>Rides the vehicle from its prompt.</summary>
    public void Ride()
    {
        // Half a unit short of the vehicle is inside its trigger sphere, so the ride button
        // appears. Invoking onClick takes the same path a tap would.
        MoveTo(Vehicle.position.x - 0.5f);
        RunUntil(() => RideButton.activeInHierarchy, 10);
        RideButton.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        RunUntil(() => Me.Props.OnVehicle, 10);
    }

    public void Wait(float seconds)
    {
        // The end is fixed from Time.time before waiting. The limit given to RunUntil is ten more
        // than the wait, so it can't run out first: Wait(1.2f) has a limit of 11.2.
        float end = Time.time + seconds;
        RunUntil(() => Time.time >= end, seconds + 10);
    }

    /// <summary>Back on foot, out of the water, at x 0, with the vehicle where the room put it.</summary>
    public void Reset()
    {
        // The player gets off first because riding leaves the vehicle object inactive. Only then
        // is the vehicle shown again and put at (6, 61.5, 0): the room's height 62.6 less the
        // bike's offset 1.1, the place the start test expects.
        if (Me.Props.OnVehicle)
        {
            Me.Props.RemoveVehicle(true);
        }
        // Clears water left by the swimming or prop tests and hides the ride prompt, so the next
        // test starts on dry ground with no prompt showing.
        Me.isWater = false;
        BattleRoyalGameUI.main.ShowUseVehicle(false, false);
        Vehicle.gameObject.SetActive(true);
        Vehicle.position = new Vector3(6f, 61.5f, 0f);
        MoveTo(0f);
    }

    void System.IDisposable.Dispose()
    {
        // The scene changes these process-wide values: the start test sees fog ending at 140 and
        // 60 frames a second. They are set back before teardown so later test classes don't
        // inherit them.
        CharacterControl.playerUseParachuteOver = null;
        Application.targetFrameRate = -1;
        RenderSettings.fog = false;
        RenderSettings.fogStartDistance = 0f;
        RenderSettings.fogEndDistance = 300f;
        QualitySettings.shadowDistance = 150f;
        // Because the interface method is implemented explicitly, this plain call binds to the
        // inherited Dispose rather than to itself, so the world fixture's own teardown still runs.
        Dispose();
    }
}

/// <summary>The battle royale match: its start, vehicles, water, wall and props.</summary>
public class BattleRoyaleTests : IClassFixture<BattleRoyaleFixture>
{
    readonly BattleRoyaleFixture app;

    public BattleRoyaleTests(BattleRoyaleFixture app)
    {
        this.app = app;
        // xUnit makes a new instance of this class for each test but keeps the one fixture, so
        // Reset here gives every test the same start.
        app.Reset();
    }

    [Fact]
    public void TheSceneStartsWithTheUsersSettingsAndTheRoomsVehicles()
    {
        // These hold right after the fixture's setup. The scene asked the server for the user's
        // settings and the match inventory, and the values checked come from those answers.
        Assert.Equal(ZenretecCreate.Module.BattleRoyale, ZenretecCreate.main.CurrentModule);
        Assert.True(app.ServerGot("User.getGameSetting"));
        Assert.Equal(LightShadows.Soft, VideoUISettings.BRShadowType);
        Assert.Equal(3, VideoUISettings.CameraLevel);
        Assert.Equal(140f, RenderSettings.fogEndDistance);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.True(app.ServerGot("WcBattleRoyal.getInventory"));
        Assert.NotNull(BattleRoyaleBackPackManager.Instance.GetBackpackDataByItemId(10021, SocketFixture.UserId));

        // The server's vehicle stands where it said, lowered by the bike's offset, with its pickup zone.
        Transform bike = app.Vehicle;
        // The server gave y 62.6 and the bike is lowered by 1.1, so 61.5 is expected. The small
        // tolerance absorbs float rounding in that subtraction.
        Assert.True(Vector3.Distance(new Vector3(6f, 62.6f - 1.1f, 0f), bike.position) < 0.001f);
        Assert.True(bike.GetComponent<SphereCollider>().isTrigger);
        Assert.Equal("40001", bike.GetComponent<BRVehicleTrigger>().Vehicle_Id);
    }

    [Fact]
    public void AVehiclesMarkerShowsOnlyWithinRangeOfThePlayer()
    {
        BRMiniMapItem marker = app.Vehicle.GetComponent<BRMiniMapItem>();
        // Waiting 0.3 s of game time lets the marker update. At x 0 the player is 6 units from the
        // vehicle and the marker shows; at x 150 it is 144 units away and the marker hides.
        app.Wait(0.3f);
        Assert.True(marker.IsShown);
        app.MoveTo(150f);
        app.Wait(0.3f);
        Assert.False(marker.IsShown);
    }

    [Fact]
    public void TheRidePromptShowsAtAVehicleAndRidesIt()
    {
        // Inside the trigger the prompt reads Ride. Walking back to x 0, 6 units away, hides it
        // again before the real ride.
        app.MoveTo(app.Vehicle.position.x - 0.5f);
        app.RunUntil(() => app.RideButton.activeInHierarchy, 10);
        Assert.Equal("Ride", app.RideButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
        app.MoveTo(0f);
        app.RunUntil(() => !app.RideButton.activeInHierarchy, 10);

        app.Ride();
        // Riding hides the vehicle object, and the same button now offers getting off.
        Assert.False(app.Vehicle.gameObject.activeSelf);
        Assert.Equal("Get off", app.RideButton.GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void AReportedPositionMovesTheVehicleAndTakesItsRiderOff()
    {
        app.Ride();
        // A carPosition for this user, with position as an "x,y,z" string, puts the vehicle at
        // that point. The test waits for the vehicle to show because riding had hidden it.
        app.Send("{\"cmd\":\"WcBattleRoyal.carPosition\",\"user_id\":" + SocketFixture.UserId + ",\"item_id\":\"40001\",\"position\":\"20,61,5\"}");
        app.RunUntil(() => app.Vehicle.gameObject.activeSelf, 10);
        Assert.Equal(new Vector3(20f, 61f, 5f), app.Vehicle.position);
        Assert.False(app.Me.Props.OnVehicle);
    }

    [Fact]
    public void RidingIntoTheVehicleWallTakesThePlayerOffAndTellsTheRoomWhereTheVehicleIs()
    {
        app.Ride();
        // x 11.6 lies in the VehicleWall trigger. Crossing it while riding puts the player down,
        // and the reported position starts with the x where the player stopped.
        app.MoveTo(11.6f);
        app.RunUntil(() => !app.Me.Props.OnVehicle, 10);
        Assert.True(GameObject.Find("VehicleWall").GetComponent<BoxCollider>().isTrigger);
        app.RunUntil(() => app.ServerGot("WcBattleRoyal.carPosition", "\"position\":\"11.6,"), 10);
        app.RunUntil(() => app.Vehicle.gameObject.activeSelf && app.Vehicle.position.x == 11.6f, 10);
    }

    [Fact]
    public void InTheWaterThePlayerSwimsWithASmallerBodyUntilItComesOut()
    {
        CharacterController cc = app.Me.GetComponent<CharacterController>();
        // At x -10 the player is in water and swims with a body of radius 0.3 and height 1.5. On
        // leaving the water, the height returns to the vehicle config's "No" entry.
        app.MoveTo(-10f);
        app.RunUntil(() => app.Me.isWater, 10);
        Assert.True(app.Me.isSwimming);
        Assert.Equal(0.3f, cc.radius);
        Assert.Equal(1.5f, cc.height);
        app.MoveTo(0f);
        app.RunUntil(() => !app.Me.isWater, 10);
        Assert.Equal(Configuration.vehicleConfig["No"].height, cc.height);
    }

    [Fact]
    public void APropIsUsedInItsCastWindowSpendingEnergyAndIsRefusedWhileSwimming()
    {
        ItemData pick = ItemManager.main.GetItemDataById("50101");
        bool held = false;
        // SetUseProp reports through its callback whether the prop was taken in hand. The test
        // waits for true and then 1.2 s more before the first Use.
        CharacterControl.Instance.SetUseProp(pick, ok => held = ok);
        app.RunUntil(() => held, 10);
        app.Wait(1.2f);
        BRZenretecUseProps props = (BRZenretecUseProps)app.Me.UseProp;
        int energy = EnergyManager.Instance.energy;

        // The first Use starts the cast, and a second one during that state is refused. The 10
        // energy is taken in a later frame, so the test waits for it.
        Assert.True(props.Use(new Vector3(1f, 61f, 0f), true, LayerMask.NameToLayer("Zenretec")));
        Assert.Equal(SynchronizationBehavior.BehaviourState.Cast, app.Me.BrBehavior.CurState);
        Assert.False(props.Use(new Vector3(1f, 61f, 0f), true, LayerMask.NameToLayer("Zenretec")));
        app.RunUntil(() => EnergyManager.Instance.energy == energy - 10, 10);
        app.RunUntil(() => app.Me.BrBehavior.CurState != SynchronizationBehavior.BehaviourState.Cast, 10);

        // Water makes Use refuse even outside a cast. The flag is set back at once, though Reset
        // also clears it before the next test.
        app.Me.isWater = true;
        Assert.False(props.Use(new Vector3(1f, 61f, 0f), true, LayerMask.NameToLayer("Zenretec")));
        app.Me.isWater = false;
    }

    [Fact]
    public void AConsumableSpendsOneFromTheMatchBackpackAndIsHeldAgainAfterItsCooldown()
    {
        bool held = false;
        CharacterControl.Instance.SetUseProp(ItemManager.main.GetItemDataById("10021"), ok => held = ok);
        app.RunUntil(() => held, 10);
        app.Wait(1.2f);
        BRZenretecUseProps props = (BRZenretecUseProps)app.Me.UseProp;
        // The amount is read before use, so the later check is relative: one fewer must follow,
        // and the server must get a useBackpack for one 10021.
        int before = BattleRoyaleBackPackManager.Instance.GetBackpackDataByItemId(10021, SocketFixture.UserId).amount;

        Assert.True(props.Use(app.Me.transform.position + Vector3.forward, true, LayerMask.NameToLayer("MyZenretec")));
        app.RunUntil(() => BattleRoyaleBackPackManager.Instance.GetBackpackDataByItemId(10021, SocketFixture.UserId).amount == before - 1, 10);
        Assert.True(app.ServerGot("WcBattleRoyal.useBackpack", "\"item_id\":10021", "\"amount\":1"));
        // Right after use the hand is empty; after the cooldown the same item is held again,
        // matched by its id.
        Assert.Null(props.currentUseProp);
        app.RunUntil(() => props.currentUseProp != null, 10);
        Assert.Equal("10021", props.currentUseProp.attribute.id);
    }

    [Fact]
    public void AHitOnAnotherPlayerGoesToTheServerAndComesBackAsThatPlayersHpLoss()
    {
        bool held = false;
        CharacterControl.Instance.SetUseProp(ItemManager.main.GetItemDataById("50101"), ok => held = ok);
        app.RunUntil(() => held, 10);
        app.Wait(1.2f);
        // A second player, user 8, is added two units away, and the test waits for its body's
        // attribute before aiming at it.
        var join = new SocktProtocol.WcUserPos.MoveData { user_id = 8 };
        join.SetCurrentPosition(new Vector3(2f, 61f, 0f));
        CharacterManager.main.AddCharacter(join);
        ZenretecPlayer other = CharacterManager.main.GetZenretecPlayer(8);
        app.RunUntil(() => other.Body.attribute != null, 10);

        Assert.True(app.Me.UseProp.Use(other.transform, true, other.gameObject.layer));
        // HP falls to 90 only after the attack with damage 10 has gone through the server. The
        // added player is removed afterwards so the shared fixture keeps only the user's own
        // player.
        app.RunUntil(() => other.MyHp == 90, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcBattleRoyal.attack\"", "\"target_id\":8", "\"attacker_id\":" + SocketFixture.UserId, "\"damage\":10"));
        CharacterManager.main.DestroyCharacter(8, true);
    }

    [Fact]
    public void APropUsedOnTheWrongTargetAnswersErrorTarget()
    {
        ItemData pick = ItemManager.main.GetItemDataById("50101");
        bool held = false;
        CharacterControl.Instance.SetUseProp(pick, ok => held = ok);
        app.RunUntil(() => held, 10);
        app.Wait(1.2f);
        // A plain box on the Chunk layer below the aim point serves as ground. The RaycastHit
        // passed in names it with no real cast.
        var ground = new GameObject("Ground", typeof(BoxCollider));
        ground.layer = LayerMask.NameToLayer("Chunk");
        ground.transform.position = new Vector3(1f, 60f, 0f);

        BRZenretecUseProps props = (BRZenretecUseProps)app.Me.UseProp;
        Assert.False(props.Use(new RaycastHit { collider = ground.GetComponent<BoxCollider>(), point = ground.transform.position }));
        // The refusal is kept as LastFeedback and shown as a tip. The box is destroyed afterwards
        // so later tests see no extra collider.
        Assert.Equal(UseResult.ErrorTarget, props.LastFeedback);
        Assert.Contains("can't be used on that", UIManager.Instance.GetGameObject("TipText.Txt_Tip").GetComponent<UnityEngine.UI.Text>().text);
        Object.Destroy(ground);
    }
}
