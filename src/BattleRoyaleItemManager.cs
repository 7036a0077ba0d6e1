/*
 * Records dropped item boxes: registering a room hooks the drop message, and each non-null payload
 * is appended as raw JSON, so this handler never removes boxes or merges repeats.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The room's item boxes on the ground, as the server drops them (WcBattleRoyal.createDropItem).</summary>
public class BattleRoyaleItemManager : SingletonBehaviour<BattleRoyaleItemManager>
{
    public readonly List<JObject> itemBoxes = new List<JObject>();
    public int RoomId { get; private set; }

    public void RegisterItemBoxFunction(int roomId)
    {
        RoomId = roomId;
        SocketManager.Instance.RegisterMsgCallBack(WcBattleRoyal.createDropItem, msg =>
        {
            JObject box = msg.ReadObject<JObject>();
            if (box != null)
            {
                // A box sent twice is kept twice in the list.
                itemBoxes.Add(box);
                Debug.Log("[BattleRoyaleItemManager] item box " + box["item_id"]);
            }
            return true;
        });
    }
}
