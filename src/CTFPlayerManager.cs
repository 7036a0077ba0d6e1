using System;
using System.Collections.Generic;
using CTFGameSpace;
using UnityEngine;

/// <summary>
/// The players of a CTF game. When the game starts, the local player (myZenretec, the avatar that
/// CharacterControl made) becomes a CTF player (CTFPlayerBehaviour) and is put at a free spawn
/// point of its team, as is each other player of the room (an avatar on layer 21, where CTF's
/// props hit); the local player and the computer's players (CTFAINavMove, by their body's id)
/// take the game's prop (propItemId), and the computer's start moving. The players' HP follow the
/// server: a heal (WcFlagActivity.addBlood gives the new total) and a hit (WcFlagActivity.lossHP
/// takes dps off).
/// </summary>
public class CTFPlayerManager : SingletonBehaviour<CTFPlayerManager>
{
    public ZenretecPlayer myZenretec;

    /// <summary>The local player's props hit the nearest player in range by themselves.</summary>
    public bool isAutoAttack;

    /// <summary>The item that every player of the game holds.</summary>
    public int propItemId = 50101;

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
        myZenretec.UseProp.SetCurrentUseProp(propItemId);
        players[UserManager.current.ID] = me;
        ZenretecPlayer player = myZenretec;
        Avatar3D.BuildAvatar.Instance.GetUserAttribute(UserManager.current.ID, attribute =>
        {
            if (player != null && attribute != null)
            {
                player.Attribute = attribute;
                player.Body.Initialize(attribute);
            }
        });
        CTFInitPosInfo point = room.Faction == FactionType.Red ? CTFSpawnPointManager.Instance.GetRedPoint() : CTFSpawnPointManager.Instance.GetBluePoint();
        if (point.posTransform != null)
        {
            myZenretec.transform.position = point.posTransform.position;
        }
        Debug.Log("[CTFPlayerManager] " + room.Faction + " spawn point " + point.posIndex + " at " + myZenretec.transform.position);
        foreach (CTFPlayerData user in room.user_info)
        {
            if (!players.ContainsKey(user.user_id))
            {
                AddPlayer(user);
            }
        }
        foreach (CTFAINavMove bot in FindObjectsOfType<CTFAINavMove>())
        {
            players[bot.GetComponent<ZenretecPlayerSpace.ZenretecBody>().attribute.id] = bot.GetComponent<CTFPlayerBehaviour>();
            bot.GetComponent<CTFZenretecUseProps>().SetCurrentUseProp(propItemId);
            bot.StartMove();
            Debug.Log("[CTFPlayerManager] " + bot.name + " starts at " + bot.transform.position);
        }
    }

    /// <summary>Another player of the room, at a free spawn point of its team.</summary>
    private void AddPlayer(CTFPlayerData user)
    {
        GameObject avatar = new GameObject(user.user_id.ToString(), typeof(CharacterController), typeof(ZenretecPlayer), typeof(ZenretecPlayerSpace.ZenretecBody), typeof(CTFPlayerBehaviour));
        avatar.layer = 21;
        avatar.transform.SetParent(transform);
        CTFInitPosInfo point = user.Faction == FactionType.Red ? CTFSpawnPointManager.Instance.GetRedPoint() : CTFSpawnPointManager.Instance.GetBluePoint();
        if (point.posTransform != null)
        {
            avatar.transform.position = point.posTransform.position;
        }
        players[user.user_id] = avatar.GetComponent<CTFPlayerBehaviour>();
        ZenretecPlayer player = avatar.GetComponent<ZenretecPlayer>();
        Avatar3D.BuildAvatar.Instance.GetUserAttribute(user.user_id, attribute =>
        {
            if (player != null && attribute != null)
            {
                player.Attribute = attribute;
                player.Body.Initialize(attribute);
            }
        });
        Debug.Log("[CTFPlayerManager] " + user.user_id + " (" + user.Faction + ") at " + avatar.transform.position);
    }

    /// <summary>A player's moves that the UDP relay brought, each [state, x, y, z, angles x, y, z]: the last places it.</summary>
    public void SomeoneMove(int userId, List<float[]> data)
    {
        CTFPlayerBehaviour player;
        if (!players.TryGetValue(userId, out player) || data.Count == 0 || data[data.Count - 1].Length < 7)
        {
            return;
        }
        float[] last = data[data.Count - 1];
        player.transform.position = new Vector3(last[1], last[2], last[3]);
        player.transform.eulerAngles = new Vector3(last[4], last[5], last[6]);
        Debug.Log("[CTFPlayerManager.SomeoneMove] " + userId + " to " + player.transform.position);
    }

    /// <summary>The nearest other CTF player that within(from, its position, distance) accepts, or null.</summary>
    public ZenretecPlayer GetLatelyZenretec(Vector3 from, float distance, Func<Vector3, Vector3, float, bool> within)
    {
        ZenretecPlayer nearest = null;
        foreach (CTFPlayerBehaviour player in FindObjectsOfType<CTFPlayerBehaviour>())
        {
            ZenretecPlayer zenretec = player.GetComponent<ZenretecPlayer>();
            if (zenretec != null && zenretec != myZenretec && within(from, zenretec.transform.position, distance)
                && (nearest == null || Vector3.Distance(from, zenretec.transform.position) < Vector3.Distance(from, nearest.transform.position)))
            {
                nearest = zenretec;
            }
        }
        return nearest;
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
