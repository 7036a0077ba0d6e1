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
        RunUntil(() => CTFGameManager.GameID != -1 && CTFBufferStationManager.Instance.stationDic[1].buffObj != null, 20);
    }

    public CTFPlayerBehaviour Me
    {
        get { return CTFPlayerManager.Instance.myZenretec.GetComponent<CTFPlayerBehaviour>(); }
    }

    /// <summary>Puts the local player there and runs a few frames (the triggers' messages).</summary>
    public void MoveTo(float x, float z)
    {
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

        CTFSpawnPointManager spawn = CTFSpawnPointManager.Instance;
        var first = new GameObject("Block", typeof(BoxCollider)) { layer = LayerMask.NameToLayer("Zenretec") };
        first.transform.position = spawn.BPoints[0].position;
        Assert.Equal(1, spawn.GetBluePoint().posIndex);
        var second = new GameObject("Block", typeof(BoxCollider)) { layer = LayerMask.NameToLayer("Zenretec") };
        second.transform.position = spawn.BPoints[1].position;
        Assert.Equal(0, spawn.GetBluePoint().posIndex);
        Assert.Equal(0, spawn.GetBluePoint(0.5f, 1 << LayerMask.NameToLayer("NPC")).posIndex);
        Object.DestroyImmediate(first);
        Object.DestroyImmediate(second);
    }

    [Fact]
    public void ASupplyChestIsEatenWhenThePlayerWalksIntoIt()
    {
        app.RunUntil(() => GameObject.Find("Supply1") != null, 10);
        app.MoveTo(3f, 4f);
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcCTFBuffState.newAddBuff\"", "\"buff_id\":3", "\"number\":1,"), 10);
        app.RunUntil(() => GameObject.Find("Supply1") == null, 10);
        app.MoveTo(3f, 0f);
    }

    [Fact]
    public void ASupplyChestGoesAtTheEndOfItsLifeTime()
    {
        app.Send("{\"cmd\":\"WcUserInstance.supplyCreate\",\"id\":1,\"number\":50,\"extra\":3,\"life_time\":1,\"position\":[30.0,0.0,30.0]}");
        app.RunUntil(() => GameObject.Find("Supply50") != null, 10);
        app.RunUntil(() => GameObject.Find("Supply50") == null, 10);
    }

    [Fact]
    public void TheHealStationHealsOnlyAHurtPlayer()
    {
        GameObject station = GameObject.Find("CTFGame/BloodStation/Station");
        app.MoveTo(3f, 8f);
        Assert.True(station.activeSelf);
        app.MoveTo(3f, 0f);

        app.Send("{\"cmd\":\"WcFlagActivity.lossHP\",\"flag_game_id\":1,\"attacker_id\":5,\"target_id\":" + SocketFixture.UserId + ",\"dps\":30}");
        app.RunUntil(() => app.Me.MyHp == 70, 10);
        app.MoveTo(3f, 8f);
        Assert.False(station.activeSelf);
        app.RunUntil(() => app.Me.MyHp == 100, 10);
        Assert.True(app.ServerGot("\"cmd\":\"WcFlagActivity.addBlood\"", "\"blood\":0.5"));
        app.MoveTo(3f, 0f);
    }

    [Fact]
    public void AnAttacksValuesPastTheSixthAreLeftOut()
    {
        var attack = new CTFAttack { value = "1,2,3,4,5,6,7" };
        Assert.Equal(6f, attack.GetValue(CTFAttack.Protype.value4));
    }
}
