/*
 * Collects chat lines: registration keeps the room and team ids and hooks the chat message, whose
 * handler keeps only the lines sent to everyone or to the player's team.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>The room's chat: the messages to everyone and to the player's team (WcBattleRoyal.sendMessage).</summary>
public class BattleRoyaleChatManager : SingletonBehaviour<BattleRoyaleChatManager>
{
    public readonly List<string> messages = new List<string>();
    public int RoomId { get; private set; }
    public int TeamId { get; private set; }

    public void RegisterBattleRoyaleChatFunction(int roomId, int teamId)
    {
        RoomId = roomId;
        TeamId = teamId;
        SocketManager.Instance.RegisterMsgCallBack(WcBattleRoyal.sendMessage, OnMessage);
    }

    private bool OnMessage(MsgObject msg)
    {
        JObject data = msg.ReadObject<JObject>();
        // A missing or null team_id counts as 0, meaning everyone; for example, a message for team
        // 3 is dropped when TeamId is 2.
        int team = data == null ? 0 : (int?)data["team_id"] ?? 0;
        if (data != null && (team == 0 || team == TeamId))
        {
            messages.Add((string)data["msg"]);
            Debug.Log("[BattleRoyaleChatManager] " + (string)data["msg"]);
        }
        return true;
    }
}
