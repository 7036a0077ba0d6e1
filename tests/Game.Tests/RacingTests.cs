/*
 * Tests the racing features against the fixture's GameServer. One test pings the UDP servers and
 * relays race sync packets both ways between this client and a raw UdpClient. One runs a full
 * single-lap race in the Racing scene, from the booster to the reward. Others cover the karting
 * room list and team panel driven by extra ChatPeer users, the garage's star rating and part
 * upgrades, and CreateRoomConfig writing its JSON file. KartingRoomControl.Instance is shared, so
 * each test that uses it calls Dispose in finally. Server-side effects are checked with
 * app.ServerGot.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using KartingRacing;
using RaceSpace;
using UdpProtocol;
using UnityEngine;
using Xunit;

/// <summary>Racing and karting: the race's UDP, the rooms, the race and its end.</summary>
public class RacingTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public RacingTests(WorldFixture app)
    {
        this.app = app;
    }

    /// <summary>
    /// Header layout used by the relay packets here: an int length at offset 0 that counts the
    /// bytes after it (14 - 4 = 10), the type byte at 4 (2 for a join), byte 5 left zero, the room
    /// id at 6 and the user id at 10, in the machine's byte order through BitConverter.
    /// </summary>
    internal static byte[] RoomJoin(int room, int user)
    {
        byte[] join = new byte[14];
        BitConverter.GetBytes(10).CopyTo(join, 0);
        join[4] = 2;
        BitConverter.GetBytes(room).CopyTo(join, 6);
        BitConverter.GetBytes(user).CopyTo(join, 10);
        return join;
    }

    [Fact]
    public void TheFastestUdpServerIsPingedAndTheRaceSyncGoesThroughTheRelayBothWays()
    {
        UDPServerDelayClass fastest = null;
        // The delegate keeps the server reported as fastest; it must be the fixture's UDP port,
        // with at least one answer and an excellent delay level.
        FastUdpServer.fastestUdpOutput = server => fastest = server;
        FastUdpServer.Instance.PingFastUdpServer();
        app.RunUntil(() => fastest != null, 15);
        Assert.Equal(app.server.UdpPort, fastest.port);
        Assert.True(fastest.backCount > 0);
        Assert.Equal(UDPServerLevel.excellent, fastest.getDelayLevel());

        // Another racer of room 5 (user 99) and this program (user 7) meet at the relay.
        var other = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        other.Client.ReceiveTimeout = 10000;
        var relay = new IPEndPoint(IPAddress.Loopback, app.server.UdpPort);
        try
        {
            other.Send(RoomJoin(5, 99), 14, relay);
            var from = new IPEndPoint(IPAddress.Any, 0);
            Assert.Equal(14, other.Receive(ref from).Length);

            // The server id takes the form "host&port"; the delegate records the sender and body
            // of any race sync that arrives.
            KartingRoomControl.Instance.RoomId = 5;
            KartingRoomControl.Instance.ServerId = "127.0.0.1&" + app.server.UdpPort;
            int syncUser = 0;
            RaceSyncInformation sync = null;
            SocketUDP.Instance.syncRaceDelegate = (user, counter, info) => { syncUser = user; sync = info; };
            SocketUDP.Instance.StartConnect();
            app.RunUntil(() => app.ServerGot("udp join 5 " + SocketFixture.UserId), 15);
            Assert.True(app.ServerGot("Server.sendUdpResult"));

            var mine = new RaceSyncInformation { position = new Vector3(1f, 2f, 3f), eulerAngles = new Vector3(0f, 90f, 0f), speed = 12f };
            // The send is repeated each frame inside the wait, so the test does not depend on the
            // frame in which the relay starts forwarding.
            app.RunUntil(() =>
            {
                SocketUDP.Instance.SendMsg(SocketFixture.UserId, mine.getBytes());
                return other.Available > 0;
            }, 10);
            byte[] got = other.Receive(ref from);
            // The forwarded packet keeps the header: type 10 at byte 4 and the sender's user id at
            // offset 6.
            Assert.Equal(10, got[4]);
            Assert.Equal(SocketFixture.UserId, BitConverter.ToInt32(got, 6));

            // The other's packet, its header then the body, reaches syncRaceDelegate.
            var theirs = new RaceSyncInformation { position = new Vector3(4f, 0f, -6f), speed = 3f };
            byte[] body = theirs.getBytes();
            // The packet for the other direction uses a 12-byte header: the length 8 + body (the
            // total minus the first four bytes), type 10, user 99 at 6, and a ushort 1 at 10; the
            // body follows from offset 12.
            byte[] packet = new byte[12 + body.Length];
            BitConverter.GetBytes(8 + body.Length).CopyTo(packet, 0);
            packet[4] = 10;
            BitConverter.GetBytes(99).CopyTo(packet, 6);
            BitConverter.GetBytes((ushort)1).CopyTo(packet, 10);
            body.CopyTo(packet, 12);
            other.Send(packet, packet.Length, relay);
            app.RunUntil(() => sync != null, 10);
            Assert.Equal(99, syncUser);
            Assert.Equal(new Vector3(4f, 0f, -6f), sync.position);
            Assert.Equal(3f, sync.speed);
        }
        finally
        {
            other.Close();
            UnityEngine.Object.Destroy(SocketUDP.Instance.gameObject);
            KartingRoomControl.Instance.Dispose();
        }
    }

    void DriveTo(GameObject car, Vector3 place, Func<bool> done)
    {
        // The car is placed rather than driven; frames then run, up to 10 seconds, until the
        // condition holds.
        car.transform.position = place;
        app.RunUntil(done, 10);
    }

    /// <summary>The live ranking on the race screen.</summary>
    static string Ranking()
    {
        // The label holds lines of the form "n. user id".
        return GameObject.Find("Racing/RacingUI/TxtRanking").GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void TheRaceCountsCheckpointsAndLapsRanksTheCarsAndEndsWithTheRankingAndTheReward()
    {
        KartingRoomControl room = KartingRoomControl.Instance;
        // One round on map 1 with two members, this user and user 99, set before the scene loads.
        room.MapId = 1;
        room.Round = 1;
        room.MenberList.Add(new TeamMenberData { user_id = SocketFixture.UserId, user_name = "tester" });
        room.MenberList.Add(new TeamMenberData { user_id = 99, user_name = "other" });
        try
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Racing");
            app.RunUntil(() => RacePlayerManager.main != null && RacePlayerManager.main.isReady, 10);
            GameObject car = RacePlayerManager.mySelfCar;
            // The own car must be on layer MyZenretec and the other member's car on Zenretec.
            Assert.Equal(LayerMask.NameToLayer("MyZenretec"), car.layer);
            Assert.Equal(LayerMask.NameToLayer("Zenretec"), RacePlayerManager.main.RacePlayers[99].layer);

            // The booster pushes the car forward for a second (no throttle held).
            Rigidbody body = car.GetComponent<Rigidbody>();
            // The wait ends once forward speed passes 5; after 1.5 more seconds the velocity is
            // zeroed, because a body keeps moving by its velocity and nothing stops it, which
            // would drift the car away from the next placements.
            DriveTo(car, new Vector3(0f, 0f, 15f), () => body.velocity.z > 5f);
            float boosted = Time.time;
            app.RunUntil(() => Time.time > boosted + 1.5f, 10);
            body.velocity = Vector3.zero;

            // Checkpoints: the next one counts, a backward one does not.
            RoadPointProcess road = RoadPointProcess.Instance;
            DriveTo(car, new Vector3(-16f, 0f, 16f), () => road.lastPoint.name == "001");
            // The car goes back to the origin and frames run until Time.frameCount is a multiple
            // of 30; checkpoint 001 must still be the last one.
            car.transform.position = Vector3.zero;
            app.RunUntil(() => Time.frameCount % 30 == 0, 10);
            Assert.Equal("001", road.lastPoint.name);
            DriveTo(car, new Vector3(-32f, 0f, 0f), () => road.lastPoint.name == "002");
            DriveTo(car, new Vector3(-16f, 0f, -16f), () => road.lastPoint.name == "003");
            // After three checkpoints this user must be first, with another user second.
            app.RunUntil(() => Ranking().StartsWith("1. user " + SocketFixture.UserId + "\n2. user "), 10);

            // The reset zone puts the car back at the last checkpoint.
            DriveTo(car, new Vector3(0f, 0f, 40f), () => car.transform.position == road.lastPoint.position);

            // The lap is done: the race ends, the server ranks it and rewards it.
            DriveTo(car, Vector3.zero, () => road.isFinish);
            Assert.False(car.GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>().IsControl);
            app.RunUntil(() => UnityEngine.Object.FindObjectOfType<RacingFinishTip>() != null, 10);
            Assert.True(app.ServerGot("\"cmd\":\"WcRacing.setBestTime\""));
            Assert.True(app.ServerGot("\"cmd\":\"WcRacing.newRacingEnd\"", "\"user_id\":" + SocketFixture.UserId));
            Assert.True(RaceManager.Instance.IsGameFinished);
            // With the race over, the live label holds only this user, and the finish tip shows 10
            // coins.
            Assert.Equal("1. user " + SocketFixture.UserId, Ranking());
            Assert.StartsWith("1. user " + SocketFixture.UserId, UnityEngine.Object.FindObjectOfType<RacingRankingSmallPlane>().txtList.text);
            Assert.Equal("10", UnityEngine.Object.FindObjectOfType<RacingFinishTip>().txtCoins.text);

            // A reward that comes with error 404 goes back to the world.
            app.Send("{\"cmd\":\"WcRacing.reward\",\"error\":404}");
            // The error must send the client back to the Zenretec3D scene and clear
            // RacePlayerManager.main.
            app.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Zenretec3D" && RacePlayerManager.main == null, 10);
        }
        finally
        {
            KartingRoomControl.Instance.Dispose();
        }
    }

    static GameObject Panel(string child)
    {
        return UIManager.Instance.GetGameObject(PanelEnum.KartingRoomPanel, child);
    }

    static void Click(GameObject go)
    {
        // Invokes the button's listeners directly, as a click would.
        go.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }

    static TeamMemberItem Row(int userId)
    {
        // Rows without userData are skipped; null means the user has no row.
        foreach (TeamMemberItem row in Panel("Content").GetComponentsInChildren<TeamMemberItem>())
        {
            if (row.userData != null && row.userData.user_id == userId)
            {
                return row;
            }
        }
        return null;
    }

    [Fact]
    public void TheRoomListPingsEachRoomJoinsWithAKartOrARentalOrIsRefusedAndTheTeamFollowsItsMembers()
    {
        // PEOPLE and NAME are replaced for each use; the third peer also swaps type 40005 level 2
        // for 40000 level 1 to make room B.
        const string create = "{\"cmd\":\"WcRacingRoom.createRoom\",\"map_id\":1,\"round\":2,\"people_number\":PEOPLE,\"type\":40005,\"level\":2,\"vehicle_id\":40051,\"user_name\":\"NAME\"}";
        // The three peers are users 20, 21 and 22 on the server socket, disposed when the block
        // ends.
        using (var host = new ChatPeer(app.server.SocketPort, 20))
        using (var late = new ChatPeer(app.server.SocketPort, 21))
        using (var third = new ChatPeer(app.server.SocketPort, 22))
        {
            host.Send(create.Replace("PEOPLE", "4").Replace("NAME", "host"));
            int roomA = (int)Newtonsoft.Json.Linq.JObject.Parse(host.WaitFor("createRoom"))["data"]["id"];
            third.Send(create.Replace("PEOPLE", "2").Replace("NAME", "third").Replace("40005,\"level\":2", "40000,\"level\":1"));
            int roomB = (int)Newtonsoft.Json.Linq.JObject.Parse(third.WaitFor("createRoom"))["data"]["id"];
            try
            {
                UIManager.Instance.LoadPlane(PanelEnum.KartingRoomPanel);
                app.RunUntil(() => Panel("RaceRoomItem_1") != null, 10);
                var items = Panel("RoomList").GetComponentsInChildren<RaceRoomItem>();
                RaceRoomItem itemA = Array.Find(items, r => r.raceRoomInfo.id == roomA);
                RaceRoomItem itemB = Array.Find(items, r => r.raceRoomInfo.id == roomB);
                // The ping label must show a measured "N ms", not the placeholder "-- ms".
                app.RunUntil(() => itemA.txtNetworkStata.text.EndsWith(" ms") && itemA.txtNetworkStata.text != "-- ms", 15);
                Assert.Equal("1/4", itemA.txtAmount.text);

                // Room B (bikes, no rental) fills before this user's join: without a bike the row
                // tips and stays clickable; with one, the server refuses it with 403.
                late.Send("{\"cmd\":\"WcRacingRoom.joinRoom\",\"room_id\":" + roomB + ",\"vehicle_id\":40001,\"rent\":0}");
                late.WaitFor("joinRoom", "200");
                // With an empty bag the click is refused at once with a tip; with bike 40001
                // added, the join reaches the server, and its 403 shows the full-room tip.
                Shop3DManager.BagData.inventory.Clear();
                Click(itemB.btnJoin.gameObject);
                Assert.Contains("You have no car for this room.", UIManager.Instance.GetObject<UnityEngine.UI.Text>(PanelEnum.TipText, "Txt_Tip").text);
                Shop3DManager.BagData.inventory.Add(new FenbeNex.BagItemData { item_id = "40001", amount = 1 });
                Click(itemB.btnJoin.gameObject);
                app.RunUntil(() => UIManager.Instance.GetObject<UnityEngine.UI.Text>(PanelEnum.TipText, "Txt_Tip") != null && UIManager.Instance.GetObject<UnityEngine.UI.Text>(PanelEnum.TipText, "Txt_Tip").text.Contains("The room is full or racing."), 10);

                // Without a kart, the room offers a rental; its yes joins with the rented kart.
                Shop3DManager.BagData.inventory.Clear();
                Click(itemA.btnJoin.gameObject);
                app.RunUntil(() => UIManager.Instance.ActiveSelfPanel("CommonTips"), 10);
                UIManager.Instance.GetGameObject(PanelEnum.CommonTips, "Btn_Ok").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
                app.RunUntil(() => Row(SocketFixture.UserId) != null, 10);
                Assert.True(app.ServerGot("\"cmd\":\"WcRacingRoom.joinRoom\"", "\"rent\":1"));
                Assert.True(KartingRoomControl.Instance.Rent);
                Assert.Equal("127.0.0.1&" + app.server.UdpPort, KartingRoomControl.Instance.ServerId);
                host.WaitFor("newUserJoinRoom", "\"user_id\":" + SocketFixture.UserId);
                // User 20, the host, shows the host toggle; this user's own name is green.
                Assert.True(Row(20).toggleHost.isOn);
                Assert.Equal(Color.green, Row(SocketFixture.UserId).txtName.color);

                // The roster: another joins, gets ready and leaves; the host leaves and this user is the host.
                third.Send("{\"cmd\":\"WcRacingRoom.joinRoom\",\"room_id\":" + roomA + ",\"vehicle_id\":40051,\"rent\":0,\"user_name\":\"third\"}");
                app.RunUntil(() => Row(22) != null, 10);
                Assert.Contains("3", Panel("TxtMumber").GetComponent<UnityEngine.UI.Text>().text);
                // State 1 is the ready state that the third user's row must show.
                third.Send("{\"cmd\":\"WcRacingRoom.updateStatus\",\"room_id\":" + roomA + ",\"state\":1}");
                app.RunUntil(() => Row(22).toggleReady.isOn, 10);
                third.Send("{\"cmd\":\"WcRacingRoom.leaveRoom\",\"room_id\":" + roomA + "}");
                app.RunUntil(() => Row(22) == null, 10);
                host.Send("{\"cmd\":\"WcRacingRoom.leaveRoom\",\"room_id\":" + roomA + "}");
                // Once the host leaves, host passes to this user and user 20's row is gone.
                app.RunUntil(() => Row(SocketFixture.UserId).toggleHost.isOn, 10);
                Assert.Null(Row(20));

                // Back to the list, then in again with this user's own kart.
                host.Send(create.Replace("PEOPLE", "4").Replace("NAME", "host"));
                host.WaitFor("createRoom");
                Click(Panel("BtnLeave"));
                app.RunUntil(() => Panel("RoomList").activeSelf, 10);
                Shop3DManager.BagData.inventory.Add(new FenbeNex.BagItemData { item_id = "40051", amount = 1 });
                RaceRoomItem itemC = null;
                // The assignment inside the condition keeps the row once it is found.
                app.RunUntil(() => (itemC = Array.Find(Panel("RoomList").GetComponentsInChildren<RaceRoomItem>(), r => r.raceRoomInfo != null && r.raceRoomInfo.user_id == 20 && r.raceRoomInfo.id != roomA)) != null, 10);
                Click(itemC.btnJoin.gameObject);
                app.RunUntil(() => Row(SocketFixture.UserId) != null && Panel("Team").activeSelf, 10);
                Assert.True(app.ServerGot("\"cmd\":\"WcRacingRoom.joinRoom\"", "\"vehicle_id\":40051,\"rent\":0"));
                Assert.False(KartingRoomControl.Instance.Rent);
            }
            finally
            {
                // Cleanup removes the panel, the bag items and the room state.
                UIManager.Instance.DestroyPlane(PanelEnum.KartingRoomPanel, true);
                Shop3DManager.BagData.inventory.Clear();
                KartingRoomControl.Instance.Dispose();
            }
        }
    }

    [Fact]
    public void TheGarageRatesACarsPartsInStarsAndAnUpgradeAboveTheTopLevelIsRefused()
    {
        List<ReceiveGarageHttpData> cars = null;
        Garage.GarageModel.SendGarageRequest(new List<IDData> { new IDData("kart-1", "40051") }, list => cars = list);
        app.RunUntil(() => cars != null, 10);
        Assert.Equal(6, cars[0].parts.Count);

        // Six parts at level 1 of 3: 5 stars * (6 * 2) / (6 * 4) = 2.5.
        var stars = new GameObject("Stars");
        for (int i = 0; i < 5; i++)
        {
            new GameObject("Star" + i, typeof(UnityEngine.UI.Image)).transform.SetParent(stars.transform);
        }
        // The five stars at 2.5: stars 0 and 1 full, star 2 at 0.5, and stars 3 and 4 hidden.
        Assert.Equal(2.5f, Garage.GarageModel.RefreshStar(cars[0], "40051", stars.transform), 3);
        Assert.Equal(1f, stars.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().fillAmount);
        Assert.Equal(0.5f, stars.transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
        Assert.False(stars.transform.GetChild(3).gameObject.activeSelf);

        var upgraded = new List<int>();
        string refused = null;
        // Three engine upgrades from level 1: the first two return levels 2 and 3, and the third
        // is refused; each pass waits for one more answer of either kind.
        for (int i = 0; i < 3; i++)
        {
            Garage.GarageModel.UpgradeParts("40051", "kart-1", "engine", 0, part => upgraded.Add(part.current), error => refused = error);
            app.RunUntil(() => upgraded.Count + (refused == null ? 0 : 1) == i + 1, 10);
        }
        Assert.Equal(new List<int> { 2, 3 }, upgraded);
        Assert.Equal("This part is at its highest level.", refused);
        UnityEngine.Object.Destroy(stars);
    }

    [Fact]
    public void CreateRoomConfigWritesTheRoomFileFromItsChildren()
    {
        string data = Application.dataPath;
        // A fresh temp folder replaces dataPath so streamingAssetsPath points inside it; finally
        // deletes the folder and restores the path.
        Application.dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "room-config-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(Application.streamingAssetsPath);
        try
        {
            var room = new GameObject("Room");
            // The object stays inactive while it is configured and its children are added, so the
            // component only runs once it is activated, after which one frame runs.
            room.SetActive(false);
            var config = room.AddComponent<CreateRoomConfig>();
            config.room = CustomData.Map.MapType.Factory;
            config.level = 2;
            config.rootPath = "Rooms/Factory";
            new GameObject("Hall_main").transform.SetParent(room.transform);
            var chair = new GameObject("Chair_7");
            chair.transform.SetParent(room.transform);
            chair.transform.position = new Vector3(1f, 0f, 2f);
            room.SetActive(true);
            Player.Run(1, 0);

            var written = Json.ReadJsonFile<CustomData.Config.RoomConfig>(System.IO.Path.Combine(Application.streamingAssetsPath, "RoomConfig_Factory_LV2.json"));
            Assert.Equal("Rooms/Factory", written.rootPath);
            // "Hall_main" must become the main entry named "Hall", and "Chair_7" a model with id 7
            // at its position.
            Assert.Equal("Hall", written.main.name);
            Assert.Equal(7, written.models[0].id);
            Assert.Equal(new float[] { 1f, 0f, 2f }, written.models[0].pos);
            UnityEngine.Object.Destroy(room);

            // A child whose name has no id stops the run; the file written before stays.
            var again = new GameObject("Room");
            again.SetActive(false);
            var config2 = again.AddComponent<CreateRoomConfig>();
            config2.room = CustomData.Map.MapType.Factory;
            config2.level = 2;
            new GameObject("Door").transform.SetParent(again.transform);
            again.SetActive(true);
            Player.Run(1, 0);
            written = Json.ReadJsonFile<CustomData.Config.RoomConfig>(System.IO.Path.Combine(Application.streamingAssetsPath, "RoomConfig_Factory_LV2.json"));
            // Id 7 is still there, so the failed run did not rewrite the file.
            Assert.Equal(7, written.models[0].id);
            UnityEngine.Object.Destroy(again);
        }
        finally
        {
            System.IO.Directory.Delete(Application.dataPath, true);
            Application.dataPath = data;
        }
    }
}
