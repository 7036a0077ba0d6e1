/*
 * Keeps the ids of open chests: registering a room hooks the open and close socket messages to one
 * handler, which reads chest_id and adds it to or removes it from the set.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The room's chests: which are open, as the server tells (WcBattleRoyal.openTreasure / closeTreasure).</summary>
public class BRChestManager : SingletonBehaviour<BRChestManager>
{
    public readonly HashSet<string> openChests = new HashSet<string>();
    public int RoomId { get; private set; }

    public void RegisterMultiPlayerChestFunction(int roomId)
    {
        RoomId = roomId;
        SocketManager.Instance.RegisterMsgCallBack(WcBattleRoyal.openTreasure, msg => SetChest(msg, true));
        SocketManager.Instance.RegisterMsgCallBack(WcBattleRoyal.closeTreasure, msg => SetChest(msg, false));
    }

    private bool SetChest(MsgObject msg, bool open)
    {
        JObject data = msg.ReadObject<JObject>();
        // A missing payload or chest_id leaves the set untouched; opening a chest twice or closing
        // an unknown id changes nothing.
        string id = data == null ? null : (string)data["chest_id"];
        if (id != null)
        {
            if (open)
            {
                openChests.Add(id);
            }
            else
            {
                openChests.Remove(id);
            }
            Debug.Log("[BRChestManager] chest " + id + (open ? " opened" : " closed"));
        }
        return true;
    }
}
