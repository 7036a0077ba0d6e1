/*
 * Checks the C# types exposed to Lua by running snippets through a LuaManager on a new
 * ZenretecCreate object that also holds VersionManager and GameManager. Run wraps the body in a
 * global vararg function Test, loads it, calls it with the given arguments and returns the first
 * result or null. Integral results are compared as long and the event data as double, as the
 * bridge returns them.
 */
using System;
using FenreLin.Event;
using UnityEngine;
using Xunit;

/// <summary>The wraps, reached from Lua snippets through LuaManager as the scripts reach them.</summary>
public class LuaWrapTests : Scene
{
    readonly LuaManager lua;

    public LuaWrapTests()
    {
        var root = new GameObject("ZenretecCreate");
        root.AddComponent<ZenretecCreate>();
        root.AddComponent<VersionManager>();
        root.AddComponent<GameManager>();
        lua = root.AddComponent<LuaManager>();
    }

    object Run(string body, params object[] args)
    {
        // Each call redefines Test, but other globals stay; the click test sets clicked in one
        // call and reads it in the next.
        lua.DoString("function Test(...) " + body + " end", "LuaWrapTests");
        object[] results = lua.CallFunction("Test", args);
        return results.Length == 0 ? null : results[0];
    }

    [Fact]
    public void UserAndVersionManagerFieldsAndConstants()
    {
        var user = (USER)Run("local u = USER.New(); u.ID = 42; u.Nickname = 'neo'; return u");
        Assert.Equal(42, user.ID);
        Assert.Equal("neo", user.Nickname);
        Assert.Equal(1L, Run("return USER.MAX_REMEMBER_TIME"));
        // Assigning isGuestMode from Lua raises an error whose message contains "read-only", and
        // pcall returns it as e.
        Assert.Contains("read-only", (string)Run("local ok, e = pcall(function() USER.New().isGuestMode = true end); return e"));

        // The skipResUpdate set through GetVersionManager shows on VersionManager.Instance, so
        // both are the same instance.
        Assert.Equal(126L, Run("local vm = LuaFramework.LuaHelper.GetVersionManager(); vm.skipResUpdate = true; return vm.currentVersion"));
        Assert.True(VersionManager.Instance.skipResUpdate);
    }

    [Fact]
    public void GameManagerTakesEnumsAndEventMessagesCarryData()
    {
        // DoLogic accepts the enum member or its number: Login comes back as 9, and 2 gives
        // CheckVersion.
        Assert.Equal(9L, Run("local gm = LuaFramework.LuaHelper.GetGameManager(); gm:DoLogic(StartUpLogic.Login); return gm:GetLogic()"));
        Assert.Equal(StartUpLogic.Login, GameManager.Instance.mLogic);
        Run("LuaFramework.LuaHelper.GetGameManager():DoLogic(2)");
        Assert.Equal(StartUpLogic.CheckVersion, GameManager.Instance.mLogic);

        var listener = new EventListener("evt", this, null);
        // The listener is passed in as the vararg; the new message's Data is the 42 given in Lua.
        Assert.Equal(42.0, Run("return FenreLin.Event.EventMessage.New(..., 'evt', 42).Data", listener));
        Assert.Equal(typeof(string), Run("return LuaFramework.LuaHelper.GetType('System.String')"));
    }

    [Fact]
    public void UIManagerClickRunsTheLuaCallback()
    {
        UIManager.Instance.LoadPlane(PanelEnum.ErrorPopPlane, LayerEnum.InitCanvas, false);
        Run("UIManager.Instance:AddMEvt('ErrorPopPlane', 'Btn_Ok', nil, FenreLin.UI.UIEventType.mouseClick, function(go) clicked = true end)");
        UIManager.Instance.GetGameObject(PanelEnum.ErrorPopPlane, "Btn_Ok").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(true, Run("return clicked"));
    }

    [Fact]
    public void TipsPointToModelGpsGuideAndUpgradeFromLua()
    {
        Run("TipsManager.Memory = 'remember'; PointToModel.QuestModel = true");
        Assert.Equal("remember", TipsManager.Memory);
        Assert.True(PointToModel.QuestModel);
        Assert.Equal(true, Run("local gps = ...; return gps:IsFree()", GPSMgr.Instance));
        Run("GuideQuestInterface.InitLua('md5')");
        Assert.True(GuideQuestInterface.shareData.ContainsKey("md5"));

        var upgrade = new GameObject("Upgrade").AddComponent<UpgradeScript>();
        // 2^40 + 1 is 1099511627777, beyond 32 bits, so ResTotalSize must keep a 64-bit value.
        Run("local u = ...; u.ResTotalSize = 2^40 + 1; u.updateStep = UpgradeScript.UpdateStep.DownloadFiles", upgrade);
        Assert.Equal((1L << 40) + 1, upgrade.ResTotalSize);
        Assert.Equal(UpgradeScript.UpdateStep.DownloadFiles, upgrade.updateStep);
    }
}
