using System.Collections.Generic;
using CTFGameSpace;
using UnityEngine;

/// <summary>
/// The players of a CTF game. When the game starts, the local player (myZenretec, the avatar that
/// CharacterControl made) becomes a CTF player and is put at a free spawn point of its team; the
/// computer's players (CTFAINavMove) start moving. The players' HP follow the server: a heal
/// (WcFlagActivity.addBlood gives the new total) and a hit (WcFlagActivity.lossHP takes dps off).
/// </summary>
public class CTFPlayerManager : SingletonBehaviour<CTFPlayerManager>
{
    public ZenretecPlayer myZenretec;

    /// <summary>The CTF players by user id.</summary>
    private readonly Dictionary<int, CTFPlayerBehaviour> players = new Dictionary<int, CTFPlayerBehaviour>();

    void Start()
    {
        SocketManager.Instance.RegisterMsgCallBack(WcFlagActivity.addBlood, OnAddBlood);
        SocketManager.Instance.RegisterMsgCallBack(WcFlagActivity.lossHP, OnLossHP);
    }

    protected override void OnDestroy()
    {
        if (SocketManager.Instance != null)
        {
            SocketManager.Instance.UnRegisterMessageHandler(WcFlagActivity.addBlood);
            SocketManager.Instance.UnRegisterMessageHandler(WcFlagActivity.lossHP);
        }
        players.Clear();
        base.OnDestroy();
    }

    public void StartGame(CTFPlayerRoomData room)
    {
        if (CharacterControl.hasInstance)
        {
            myZenretec = CharacterControl.Instance.me;
        }
        if (myZenretec == null)
        {
            return;
        }
        CTFPlayerBehaviour me = myZenretec.GetComponent<CTFPlayerBehaviour>() ?? myZenretec.gameObject.AddComponent<CTFPlayerBehaviour>();
        players[UserManager.current.ID] = me;
        CTFInitPosInfo point = room.Faction == FactionType.Red ? CTFSpawnPointManager.Instance.GetRedPoint() : CTFSpawnPointManager.Instance.GetBluePoint();
        if (point.posTransform != null)
        {
            myZenretec.transform.position = point.posTransform.position;
        }
        Debug.Log("[CTFPlayerManager] " + room.Faction + " spawn point " + point.posIndex + " at " + myZenretec.transform.position);
    }

    bool OnAddBlood(MsgObject msg)
    {
        CTFBlood data = msg.ReadObject<CTFBlood>();
        CTFPlayerBehaviour player;
        if (data != null && players.TryGetValue(data.user_id, out player))
        {
            player.MyHp = data.total_blood;
            Debug.Log("[CTFPlayerManager] " + data.user_id + " healed to " + player.MyHp);
        }
        return true;
    }

    bool OnLossHP(MsgObject msg)
    {
        CTFLossHP data = msg.ReadObject<CTFLossHP>();
        CTFPlayerBehaviour player;
        if (data != null && players.TryGetValue(data.target_id, out player))
        {
            player.MyHp = Mathf.Max(0, player.MyHp - data.dps);
            Debug.Log("[CTFPlayerManager] " + data.target_id + " hit by " + data.attacker_id + ": HP " + player.MyHp);
        }
        return true;
    }
}
