/*
 * Tests of how the world's socket handlers react to server messages. Each test sends JSON through
 * app.Send to the game, which runs inside the shared WorldFixture. It then waits with RunUntil for
 * the visible result in the game's managers, the tip text, or what the game sent back to the
 * server. The Npc helper creates mobile NPCs by message. Tests that listen for game events
 * register under a fresh key object and remove every handler under that key once the value has
 * arrived, so no handler outlives its test.
 */
using FenreLin.Event;
using SocktProtocol.WcNpcControl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZenretecBuildingCollect;
using ZenretecPickUp;

/// <summary>What the world's socket handlers do with the server's messages, on one program in the world.</summary>
public class WorldHandlerTests : IClassFixture<WorldFixture>
{
    readonly WorldFixture app;

    public WorldHandlerTests(WorldFixture app)
    {
        this.app = app;
    }

    /// <summary>
    /// Empty while the tip text object is absent, so Contains checks keep polling instead of
    /// failing on null.
    /// </summary>
    string Tip()
    {
        Text tip = UIManager.Instance.GetObject<Text>(PanelEnum.TipText, "Txt_Tip");
        return tip == null ? "" : tip.text;
    }

    /// <summary>
    /// Sends createNpc1 for one NPC of type 4, level 2, with the given hp at (1, 0, 1), and returns
    /// it once the manager knows the id. The two callers use ids 4 and 5 and kill their NPC at the
    /// end, because the world is shared.
    /// </summary>
    GameObject Npc(int id, int hp)
    {
        app.Send("{\"cmd\":\"WcNpcControl.createNpc1\",\"create_data\":[{\"id\":" + id + ",\"type\":4,\"level\":2,\"hp\":" + hp + ",\"pos\":[1.0,0.0,1.0]}]}");
        app.RunUntil(() => MobileNPCManager.main.GetMobileNPC(id) != null, 10);
        return MobileNPCManager.main.GetMobileNPC(id);
    }

    [Fact]
    public void NpcsAreCreatedWalkedControlledKilledAndComeBack()
    {
        GameObject npc = Npc(4, 30);
        Assert.Equal(new Vector3(1f, 0f, 1f), npc.transform.position);
        MobileNPCMovement movement = npc.GetComponent<MobileNPCMovement>();

        // An empty path comes first, and the NPC must still follow the next message to (1, 0, 2).
        app.Send("{\"cmd\":\"WcNpcControl.npcMove1\",\"npc_id\":4,\"data\":[]}");
        app.Send("{\"cmd\":\"WcNpcControl.npcMove1\",\"npc_id\":4,\"data\":[[1.0,0.0,2.0]]}");
        app.RunUntil(() => npc.transform.position == new Vector3(1f, 0f, 2f), 10);

        // Once this client holds control of NPC 4, moving it locally must be reported to the
        // server as an npcMove1 carrying the new position.
        app.Send("{\"cmd\":\"WcNpcControl.haveNpcControl\",\"npc_id\":4,\"model_id\":2}");
        app.RunUntil(() => movement.isControl, 10);
        npc.transform.position = new Vector3(2f, 0f, 2f);
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcNpcControl.npcMove1\"", "\"npc_id\":4", "[2.0,0.0,2.0]"), 10);
        // A forbidden message with a duration sets IsForbidden, and cancelControl hands control
        // back.
        app.Send("{\"cmd\":\"WcNpcControl.forbidden\",\"npc_id\":4,\"duration\":30}");
        app.RunUntil(() => movement.IsForbidden, 10);
        app.Send("{\"cmd\":\"WcNpcControl.cancelControl\",\"npc_id\":4}");
        app.RunUntil(() => !movement.isControl, 10);

        app.Send("{\"cmd\":\"WcNpcControl.killedNpc\",\"npc_id\":4}");
        app.RunUntil(() => MobileNPCManager.main.GetMobileNPC(4) == null, 10);
        // The chunk_pos string "64,0,-64" is parsed into WorldPos(64, 0, -64) and stored under the
        // NPC's id for its return.
        app.Send("{\"cmd\":\"WcNpcControl.haveNpcRevive\",\"npc_id\":4,\"type\":4,\"chunk_pos\":\"64,0,-64\",\"model_id\":2}");
        app.RunUntil(() => MobileNPCManager.main.resurrections.ContainsKey(4), 10);
        Assert.Equal(new CustomData.Map.WorldPos(64, 0, -64), MobileNPCManager.main.resurrections[4]);
    }

    [Fact]
    public void AttacksHurtTheNpcAndDebuffOrRobThePlayer()
    {
        NPCController npc = Npc(5, 30).GetComponent<NPCController>();
        // The attack's last value, -10, takes the NPC's hp from 30 to 20 and appears as a green
        // "-10" tip.
        app.Send("{\"cmd\":\"WcAttack.attack\",\"attack\":[0," + SocketFixture.UserId + ",0,4,5,-10]}");
        app.RunUntil(() => npc.info.hp == 20, 10);
        Assert.Equal("<color=#00ff00ff>-10</color>", Tip());

        app.Send("{\"cmd\":\"WcAttack.getHurt\",\"attack\":[1,5,0,0," + SocketFixture.UserId + ",-5,1,1]}");
        // The hit disables the player's input and later restores it. The two waits check both, in
        // that order.
        app.RunUntil(() => !CharacterControl.main.inputEnable, 10);
        app.RunUntil(() => CharacterControl.main.inputEnable, 10);

        app.Send("{\"cmd\":\"WcAttack.lossSomething\",\"coins\":10,\"item_list\":[\"hat\"]}");
        app.RunUntil(() => Tip().Contains("-10 coins, hat"), 10);

        app.Send("{\"cmd\":\"WcAttack.enableCatch\",\"npc_id\":5,\"msg\":\"Catch it!\"}");
        app.RunUntil(() => npc.canCatch, 10);
        // loseHatred has no visible check here. The kill that follows removes NPC 5 so later tests
        // do not meet it.
        app.Send("{\"cmd\":\"WcAttack.loseHatred\",\"npc_id\":5}");
        app.Send("{\"cmd\":\"WcNpcControl.killedNpc\",\"npc_id\":5}");
        app.RunUntil(() => MobileNPCManager.main.GetMobileNPC(5) == null, 10);
    }

    [Fact]
    public void PickUpsAndUnreadSpoilsGoToTheBackpack()
    {
        // Two reward objects named by their reward keys. Both must be removed, whoever collected
        // them.
        new GameObject("r1").transform.SetParent(PickUpManager.main.transform);
        new GameObject("r2").transform.SetParent(PickUpManager.main.transform);
        app.Send("{\"cmd\":\"WcUserGet.collectItem\",\"user_id\":8,\"item_id\":12,\"amount\":2,\"reward_key\":\"r2\"}");
        app.Send("{\"cmd\":\"WcUserGet.collectItem\",\"user_id\":" + SocketFixture.UserId + ",\"item_id\":12,\"amount\":2,\"reward_key\":\"r1\"}");
        app.RunUntil(() => PickUpManager.main.transform.childCount == 0, 10);
        // Only the pick-up by this user fills the bag: item 12 holds 2, not 4, although user 8
        // also collected 2.
        Assert.Equal(2, Shop3DManager.Instance.bag[12]);

        // The malformed "bad" entry must not stop the rest: both "7_3" and "5_1" still show their
        // tips.
        app.Send("{\"cmd\":\"WcWorldSystemMessage.getUnreadSpoil\",\"data\":[\"7_3\",\"bad\",\"5_1\"]}");
        app.RunUntil(() => Tip().Contains("You got 7 x3"), 10);
        app.RunUntil(() => Tip().Contains("You got 5 x1"), 10);
    }

    [Fact]
    public void TheServerPutsPlayersBackAndMakesANewVillage()
    {
        app.Send("{\"cmd\":\"WcUserPos.user_join\",\"user_id\":97,\"current_position\":[1.0,0.0,1.0],\"rotation\":[0.0,0.0,0.0]}");
        app.RunUntil(() => app.Avatar(97) != null, 10);
        app.Send("{\"cmd\":\"WcUserPos.resetUserPos\",\"user_id\":97}");
        // A position reset for another user removes that user's avatar.
        app.RunUntil(() => app.Avatar(97) == null, 10);

        CharacterControl.main.inputEnable = false;
        app.Send("{\"cmd\":\"WcUserPos.resetUserPos\",\"user_id\":" + SocketFixture.UserId + ",\"user_pos\":[3.0,0.0,3.0]}");
        // A reset for the local user moves it to the given user_pos.
        app.RunUntil(() => CharacterControl.main.me.transform.position == new Vector3(3f, 0f, 3f), 10);
        app.Send("{\"cmd\":\"WcUserPos.resetUserToSky\",\"user_id\":" + SocketFixture.UserId + ",\"user_pos\":[3.0,0.0,3.0]}");
        // The sky reset lifts the player above 40 and opens the parachute.
        app.RunUntil(() => CharacterControl.main.me.isOnParachute && CharacterControl.main.me.transform.position.y > 40f, 10);

        object got = null;
        var listener = new object();
        // A fresh object is the listener's key, and RemoveAllEventListener clears every handler
        // under it once a value has arrived.
        EventDispatcher.Instance.AddEventListener(CommonEventType.NETWORK_GET_OBJECT_POS, listener, info => got = info.Data);
        app.Send("{\"cmd\":\"WcUserPos.getPosForTransfer\"}");
        app.RunUntil(() => got != null, 10);
        EventDispatcher.Instance.RemoveAllEventListener(listener);

        app.Send("{\"cmd\":\"WcUserPos.user_join\",\"user_id\":96,\"current_position\":[1.0,0.0,1.0],\"rotation\":[0.0,0.0,0.0]}");
        app.RunUntil(() => app.Avatar(96) != null, 10);
        app.Send("{\"cmd\":\"WcUserPos.forceReload\",\"reset_pos\":[[10.25,0.0,-10.5]]}");
        // forceReload moves the player to reset_pos and reports it. The move1 data carries x
        // 10.25, y 0 and z -10.5 as its second to fourth entries. The other avatar is removed as
        // well.
        app.RunUntil(() => app.ServerGot("\"cmd\":\"WcUserPos.move1\"", "[0.0,10.25,0.0,-10.5,0.0,0.0,0.0]"), 10);
        Assert.Equal("<color=#00ff00ff>A new village was made here: you are moved out of the way.</color>", Tip());
        app.RunUntil(() => app.Avatar(96) == null, 10);
    }

    [Fact]
    public void DonationsAndUpgradesOfBuildings()
    {
        app.Send("{\"cmd\":\"WcBuildingUpgrade.getUpgradeableBuildings\",\"buildings\":[\"school\"]}");
        app.RunUntil(() => BuildingManager.main.upgradeable.Contains("school"), 10);
        // Receiving the upgradeable list also marks the pay ranking for an update.
        Assert.True(PayRankingManager.Instance.NeedUpdate);
        app.Send("{\"cmd\":\"WcBuildingUpgrade.getBuildingProgress\",\"code\":200,\"building_type\":\"school\",\"level\":2,\"coins\":50}");
        app.RunUntil(() => BuildingManager.main.progress.ContainsKey("school"), 10);
        Assert.Equal(50, BuildingManager.main.progress["school"].coins);
        // A progress reply with code 403 stores nothing and opens the not-enough-coins tips panel.
        app.Send("{\"cmd\":\"WcBuildingUpgrade.getBuildingProgress\",\"code\":403}");
        app.RunUntil(() => UIManager.Instance.GetPlaneGameObject("BuildingUpgradeTips") != null, 10);
        Assert.Equal("You don't have enough coins for this upgrade.", UIManager.Instance.GetObject<Text>(PanelEnum.BuildingUpgradeTips, "Txt_Content").text);

        // Model 1 must exist so that the upgrade can swap it for model 2.
        ModelManager.main.AddModels(new[] { 1 });
        app.Send("{\"cmd\":\"WcBuildingUpgrade.upgrade\",\"old_model_ids\":[1],\"new_model_ids\":[2]}");
        app.RunUntil(() => ModelManager.main.GetModel(1) == null && ModelManager.main.GetModel(2) != null, 10);
        app.Send("{\"cmd\":\"WcBuildingUpgrade.startUpgrade\",\"building_type\":\"school\"}");
        app.RunUntil(() => Tip() == "The school is being upgraded.", 10);

        app.Send("{\"cmd\":\"WcBuildingUpgrade.getUpgradeProgress\",\"animation_id\":3,\"server_time\":10,\"time_end\":20}");
        // With server_time 10 before time_end 20, the upgrade is still running and its progress is
        // kept under animation id 3.
        app.RunUntil(() => ModelManager.upgrade.progress.ContainsKey(3), 10);
        app.Send("{\"cmd\":\"WcBuildingUpgrade.checkUpgreadeProcess\",\"animation_id\":3,\"server_time\":21,\"time_end\":20}");
        // With server_time 21 past time_end 20, the check removes animation 3's progress.
        app.RunUntil(() => !ModelManager.upgrade.progress.ContainsKey(3), 10);
    }

    [Fact]
    public void DonationsToABuildingAndItemsForAQuestBox()
    {
        object scaffold = null;
        var listener = new object();
        EventDispatcher.Instance.AddEventListener(CommonEventType.DEBAI_SCALFFOLD_UPGRADE, listener, info => scaffold = info.Data);
        app.Send("{\"cmd\":\"WcAloneBuilding.donate\",\"code\":201,\"model_id\":8,\"level\":3}");
        app.RunUntil(() => scaffold != null, 10);
        EventDispatcher.Instance.RemoveAllEventListener(listener);
        // The donate reply with code 201 raises the scaffold upgrade event, whose data carries
        // model_id 8 as its id.
        Assert.Equal(8, ((DubaiScalffoldBehaviour.ScalffoldInfo)scaffold).id);

        app.Send("{\"cmd\":\"WcBranchQuest.saveItemToBox\",\"code\":200}");
        // Saving items to the box asks for the local user's inventory again and shows the server's
        // success text.
        app.RunUntil(() => app.ServerGot("WcUserItemTrade.getInventoryByTime2", "\"user_id\":" + SocketFixture.UserId), 10);
        Assert.Equal("recycle item success", Tip());
    }

    [Fact]
    public void BusyNoticeNamesTheOtherPlayer()
    {
        // A video game is registered first so the busy notice has a game to end. Afterwards the
        // current game is none.
        GameBase.instance.RegistGame(GameBase.GameType.video);
        app.Send("{\"cmd\":\"WcUserStatus.notifyOppositeBusyNow\",\"sender_id\":99,\"type\":1}");
        app.RunUntil(() => Tip().Contains("Sorry,user99 is playing."), 10);
        Assert.Equal(GameBase.GameType.no, GameBase.instance.GetCurrentGame());
    }

    [Fact]
    public void UserInformationReachesItsListeners()
    {
        PersonDetailData got = null;
        var listener = new object();
        // The listener is keyed by the command's own name, and its data arrives as
        // PersonDetailData.
        EventDispatcher.Instance.AddEventListener("WcUserInformation.getUserInformation", listener, info => got = (PersonDetailData)info.Data);
        app.Send("{\"cmd\":\"WcUserInformation.getUserInformation\",\"user_age\":1}");
        app.RunUntil(() => got != null, 10);
        EventDispatcher.Instance.RemoveAllEventListener(listener);
        Assert.Equal(1, got.user_age);
    }

    [Fact]
    public void StoolsAndSwingsAreUsedByOnePlayerAtATime()
    {
        int stool = 0, user = 0;
        // The stool handler's output is replaced with a capture of the object id and the user id.
        SocketHandlerWcControlObject.useStoolOutput = (o, u) => { stool = o; user = u; };
        app.Send("{\"cmd\":\"WcControlObject.useObject\",\"type\":\"Stool\",\"available\":1,\"object_id\":3,\"user_id\":95}");
        app.RunUntil(() => stool == 3 && user == 95, 10);
        // With available 0, the stool is not handed over and a tip says that someone is on it.
        app.Send("{\"cmd\":\"WcControlObject.useObject\",\"type\":\"Stool\",\"available\":0,\"object_id\":3,\"user_id\":95}");
        app.RunUntil(() => Tip().Contains("Someone is on the stool."), 10);

        app.RunUntil(() => ModelManager.main.GetModel(6) != null, 10);
        Swing swing = ModelManager.main.GetModel(6).GetComponent<Swing>();
        app.Send("{\"cmd\":\"WcUserPos.user_join\",\"user_id\":95,\"current_position\":[1.0,0.0,1.0],\"rotation\":[0.0,0.0,0.0]}");
        app.RunUntil(() => app.Avatar(95) != null, 10);
        app.Send("{\"cmd\":\"WcControlObject.useObject\",\"type\":\"Swing\",\"available\":1,\"object_id\":6,\"user_id\":95}");
        // The user must be present as an avatar before the swing can take it as its rider.
        app.RunUntil(() => swing.rider != null, 10);
        app.Send("{\"cmd\":\"WcControlObject.updateObjectPos\",\"object_id\":6,\"user_id\":95,\"data\":[30.0]}");
        // The swing's single data value, 30, becomes its x angle, checked within 0.01 degrees.
        app.RunUntil(() => Mathf.Abs(swing.transform.localEulerAngles.x - 30f) < 0.01f, 10);
        app.Send("{\"cmd\":\"WcControlObject.leaveObject\",\"object_id\":6,\"user_id\":95}");
        app.RunUntil(() => swing.rider == null, 10);
    }

    [Fact]
    public void ExperienceAndLevelUpOfThePlayer()
    {
        float xp = -1f;
        var listener = new object();
        EventDispatcher.Instance.AddEventListener(UserEventType.USEREVENT_UPDATE_XP, listener, info => xp = (float)info.Data);
        app.Send("{\"cmd\":\"WcUserLevel.userUpdateExp\",\"data\":[30,120,500,5],\"text_id\":7}");
        // The event's value is 30 / 120 = 0.25, taken from the first two numbers of the data.
        app.RunUntil(() => xp == 0.25f, 10);
        EventDispatcher.Instance.RemoveAllEventListener(listener);
        Assert.Equal(500, CharacterManager.main.GetLevelDataFromLocal(SocketFixture.UserId).data[1]);
        // The text_id 7 is passed on as the local message key systemMessageTips_7.
        app.RunUntil(() => app.ServerGot("WcUserLocalMessage.sendMessageToLocal", "systemMessageTips_7"), 10);

        app.Send("{\"cmd\":\"WcUserLevel.userLevelUp\",\"user_id\":" + SocketFixture.UserId + ",\"data\":[3,600,0,200]}");
        // The first data value, 3, becomes the new level, shown in the tip and kept in LevelData.
        app.RunUntil(() => Tip().Contains("Level up! You are level 3 now."), 10);
        Assert.Equal(3, CharacterControl.main.me.LevelData.GetLevel());
        // The body shares the same LevelData object, so both see the new level.
        Assert.Same(CharacterControl.main.me.LevelData, CharacterControl.main.me.Body.levelData);
    }
}
