using System.Collections.Generic;
using LuaFramework;
using UnityEngine;

/// <summary>
/// The bridge between C# and the Lua guide quests, each known by the md5 of its script: C# panels
/// send a quest a command (CallLua, to the Lua module GuideQuest), the quests have C# run one
/// (Exeute, dispatched as an event named by the command), and both share strings per quest
/// (shareData).
/// </summary>
public class GuideQuestInterface
{
    public static Dictionary<string, Dictionary<string, string>> shareData = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>Has C# run a quest's command: listeners of the event cmd get { md5, data }.</summary>
    public static void Exeute(string md5, string cmd, object data = null)
    {
        Debug.Log("[GuideQuestInterface.Exeute] " + md5 + " " + cmd);
        EventDispatcher.Instance.DispatchEvent(cmd, new object[] { md5, data });
    }

    /// <summary>Sends the quest md5 a command: Lua GuideQuest.OnCmd(md5, cmd, data).</summary>
    public static void CallLua(string md5, string cmd, object data = null)
    {
        Util.CallMethod("GuideQuest", "OnCmd", md5, cmd, data);
    }

    /// <summary>Ends the quest md5 (Lua GuideQuest.Dispose(md5)) and drops its shared strings.</summary>
    public static void DisposeLua(string md5)
    {
        Util.CallMethod("GuideQuest", "Dispose", md5);
        shareData.Remove(md5);
    }

    /// <summary>Starts the quest md5 (Lua GuideQuest.Init(md5)) with an empty set of shared strings.</summary>
    public static void InitLua(string md5)
    {
        if (!shareData.ContainsKey(md5))
        {
            shareData[md5] = new Dictionary<string, string>();
        }
        Util.CallMethod("GuideQuest", "Init", md5);
    }
}
