/*
 * WorldFixture is a SocketFixture whose game has logged in and finished loading the 3D map. It
 * adds Send, which pushes a message to every client connected to the fake server, and Avatar,
 * which finds another player's object by user id. xUnit makes one fixture per test class, so
 * WorldLogoutTests gets its own game, and its logout cannot affect WorldTests. WorldTests covers
 * joining, moving, rooms and dropped connections.
 */
using UnityEngine;
using Xunit;

/// <summary>The program logged in and gone on to the 3D world; others are the server's messages to it.</summary>
public class WorldFixture : SocketFixture
{
    public WorldFixture()
    {
        // Every test class starts only after the map has reported that it is loaded, with a limit
        // of 30.
        RunUntil(() => MapManager.main != null && MapManager.main.IsLoaded, 30);
    }

    public void Send(string json)
    {
        // Goes to every connected client, so a ChatPeer connected during a test receives it too.
        server.SendToAll(json);
    }

    public GameObject Avatar(int userId)
    {
        // Avatars are children of the character manager named by the user id. The method returns
        // null while no such child exists.
        Transform avatar = CharacterManager.main.transform.Find(userId.ToString());
        return avatar == null ? null : avatar.gameObject;
    }
}

/// <summary>The 3D world: joining it, the local player's moves, and the other players.</summary>
public class WorldTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public WorldTests(WorldFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void AfterTheLoginTheProgramJoinsTheWorldAndSendsThePlayersMoves()
    {
        Assert.Equal(ZenretecCreate.Module.Zenretec3D, ZenretecCreate.main.CurrentModule);
        Assert.True(app.ServerGot("\"cmd\":\"WcUserPos.join1\"", "\"user_id\":" + SocketFixture.UserId));
        Assert.True(RoomManager.main.In3DWorld);

        Input.SetAxis("Vertical", 1f);
        // While the vertical axis is held, the move1 data starts with 1.0, and it starts with 0.0
        // once the axis is released.
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcUserPos.move1\"", "[1.0,0.0,0.0,"), 10);
        Input.SetAxis("Vertical", 0f);
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcUserPos.move1\"", "[0.0,0.0,0.0,"), 10);
        Assert.True(CharacterControl.main.me.transform.position.z > 0f);
    }

    [Fact]
    public void AnotherPlayerAppearsMovesAndLeaves()
    {
        app.Send("{\"cmd\":\"WcUserPos.user_join\",\"user_id\":99,\"current_position\":[1.0,0.0,2.0],\"rotation\":[0.0,90.0,0.0]}");
        app.RunUntil(() => app.Avatar(99) != null, 10);
        Assert.Equal(new Vector3(1f, 0f, 2f), app.Avatar(99).transform.position);

        // The second to fourth data entries, 5, 0 and 6, become the avatar's position.
        app.Send("{\"cmd\":\"WcUserPos.move1\",\"user_id\":99,\"data\":[1.0,5.0,0.0,6.0,0.0,180.0,0.0]}");
        app.RunUntil(() => app.Avatar(99).transform.position == new Vector3(5f, 0f, 6f), 10);

        app.Send("{\"cmd\":\"WcUserPos.leave\",\"user_id\":99}");
        app.RunUntil(() => app.Avatar(99) == null, 10);
    }

    [Fact]
    public void EnteringARoomMovesThePlayerThereAndPlacesOthersAsTheyFace()
    {
        app.Send("{\"cmd\":\"WcUserPos.enterRoom\",\"user_id\":98,\"room_type\":3,\"room_id\":5,\"room_level\":1,\"user_pos\":[4.0,0.0,4.0],\"user_angles\":[0.0,45.0,0.0]}");
        app.RunUntil(() => app.Avatar(98) != null, 10);
        Assert.Equal(new Vector3(4f, 0f, 4f), app.Avatar(98).transform.position);
        Assert.Equal(45f, app.Avatar(98).transform.eulerAngles.y, 3);

        // The local user's enterRoom leaves the 3D world for room 5 and asks the server for the
        // users already in that room. Quit at the end returns the player to the 3D world.
        app.Send("{\"cmd\":\"WcUserPos.enterRoom\",\"user_id\":" + SocketFixture.UserId + ",\"room_type\":3,\"room_id\":5,\"room_level\":1}");
        app.RunUntil(() => RoomManager.main.ID == 5, 10);
        Assert.False(RoomManager.main.In3DWorld);
        app.RunUntil(() => Zenretec3DControl.pos.z == 5, 10);
        // worker_area is read from a freshly constructed Cmd, so it shows the room values stored
        // by the enterRoom handler.
        Assert.Equal(new[] { -1, 5 }, new Cmd().worker_area);
        Assert.True(app.ServerGot("WcUserPos.getCurrentRoomUsersPos", "\"room_id\":5"));
        RoomManager.main.Quit();
    }

    [Fact]
    public void WhileTheSocketIsDownTheReconnectPanelShows()
    {
        // Dropping every connection shows the reconnect panel, which hides again once the socket
        // has logged in anew.
        app.server.DropAll();
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("ServerReconnectPlane") != null, 10);
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("ServerReconnectPlane") == null && SocketManager.Instance.IsSocketLogined, 20);
    }

    [Fact]
    public void AfterADropTheOtherSeesThePlayerBackAndWalking()
    {
        using (var bob = new ChatPeer(app.server.SocketPort, 8))
        {
            bob.Send("{\"cmd\":\"WcUserPos.join1\",\"user_id\":8}");
            bob.WaitFor("WcUserPos.join1");
            // The drop also closes the first peer. A second peer as user 8 then waits to see the
            // player rejoin and walk.
            app.server.DropAll();
        }
        app.RunUntil(() => !SocketManager.Instance.IsSocketLogined, 10);
        using (var bob = new ChatPeer(app.server.SocketPort, 8))
        {
            app.RunUntil(() => SocketManager.Instance.IsSocketLogined, 20);
            bob.WaitFor("WcUserPos.user_join", "\"user_id\":" + SocketFixture.UserId);
            float z = CharacterControl.main.me.transform.position.z;
            Input.SetAxis("Vertical", 1f);
            app.RunUntil(() => CharacterControl.main.me.transform.position.z > z + 2f, 10);
            Input.SetAxis("Vertical", 0f);
            bob.WaitFor("WcUserPos.move1", "\"user_id\":" + SocketFixture.UserId);
        }
    }
}

/// <summary>A logout from the world, on its own program: the others are told that the player left.</summary>
public class WorldLogoutTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public WorldLogoutTests(WorldFixture app)
    {
        this.app = app;
    }

    [Fact]
    public void LogoutFromTheWorldSendsTheLeaveThenForgetsTheUser()
    {
        // After logout the leave must have been sent, no current user may remain, and the program
        // must be back at the login module.
        ZenretecCreate.main.Logout();
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcUserPos.leave\"", "\"user_id\":" + SocketFixture.UserId), 10);
        Assert.Null(UserManager.current);
        Assert.Equal(ZenretecCreate.Module.Login, ZenretecCreate.main.CurrentModule);
    }
}
