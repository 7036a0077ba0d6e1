/*
 * Registers into one Lua state the wrap classes and enums that Lua scripts use, each under the Lua
 * table of the module open at that moment.
 */
using FenreLin;
using FenreLin.UI;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Binds the C# classes that Lua scripts use: every wrap, and the enums their methods take.
/// </summary>
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        // A null name opens the global table, so everything registered before the first nested
        // BeginModule is reached by its bare name.
        L.BeginModule(null);
        USERWrap.Register(L);
        VersionManagerWrap.Register(L);
        GameManagerWrap.Register(L);
        UIManagerWrap.Register(L);
        TipsManagerWrap.Register(L);
        PointToModelWrap.Register(L);
        GPSMgrWrap.Register(L);
        GuideQuestInterfaceWrap.Register(L);
        UpgradeScriptWrap.Register(L);
        L.RegEnum(typeof(StartUpLogic));
        L.RegEnum(typeof(PanelEnum));
        L.RegEnum(typeof(LayerEnum));
        L.RegEnum(typeof(TipsType));
        L.RegEnum(typeof(LogType));
        L.BeginModule("UpgradeScript");
        L.RegEnum(typeof(UpgradeScript.UpdateType));
        L.RegEnum(typeof(UpgradeScript.UpdateStep));
        L.EndModule();
        L.BeginModule("UnityEngine");
        UnityEngine_GameObjectWrap.Register(L);
        L.EndModule();
        // Modules nest, so Event and UI here become FenreLin.Event and FenreLin.UI, and each
        // BeginModule is closed by its own EndModule, innermost first.
        L.BeginModule("FenreLin");
        L.RegEnum(typeof(AppLanguage));
        L.RegEnum(typeof(ClientType));
        L.BeginModule("Event");
        FenreLin_Event_EventMessageWrap.Register(L);
        L.EndModule();
        L.BeginModule("UI");
        L.RegEnum(typeof(UIEventType));
        L.EndModule();
        L.EndModule();
        L.BeginModule("LuaFramework");
        LuaFramework_LuaHelperWrap.Register(L);
        L.EndModule();
        // This closes the global module opened at the start, so every BeginModule in the method is
        // matched.
        L.EndModule();
    }
}
