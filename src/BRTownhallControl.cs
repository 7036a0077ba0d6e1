using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The match's town hall: the buffs the server sets up there (WcBattleRoyal.initializeBuff).</summary>
public class BRTownhallControl : SingletonBehaviour<BRTownhallControl>
{
    public JObject buffs;

    public void RegisterTownhallFunction()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcBattleRoyal.initializeBuff, msg =>
        {
            buffs = msg.ReadObject<JObject>();
            Debug.Log("[BRTownhallControl] buffs " + buffs);
            return true;
        });
    }
}
