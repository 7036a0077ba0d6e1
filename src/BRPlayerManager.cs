using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The players of the battle royale match: the room, the local player (the scene's avatar) with
/// its match info, the players by user id, and the props' data in the match (Resources
/// "Config/BattleRoyale/RolePropConfig", a list of RolePropData by id).
/// </summary>
public class BRPlayerManager : SingletonBehaviour<BRPlayerManager>
{
    private const string rolePropConfigPath = "Config/BattleRoyale/RolePropConfig";

    /// <summary>Whether the local player's prop fires on its own at a locked enemy.</summary>
    public bool isAutoAttack;

    public BRPlayerInfo myInfo;

    private Dictionary<int, RolePropData> roleProps;

    /// <summary>The match's room (0 before a room is given).</summary>
    public int RoomId
    {
        get { return BattleRoyaleManager.Instance.roomInfo != null ? BattleRoyaleManager.Instance.roomInfo.room_id : 0; }
    }

    /// <summary>The local player's avatar.</summary>
    public ZenretecPlayer myZenretec
    {
        get { return CharacterControl.hasInstance ? CharacterControl.Instance.me : null; }
    }

    void Start()
    {
        if (myZenretec != null && UserManager.current != null)
        {
            myInfo = new BRPlayerInfo { user_id = UserManager.current.ID };
            BRPlayerBehaviour behaviour = myZenretec.GetComponent<BRPlayerBehaviour>() ?? myZenretec.gameObject.AddComponent<BRPlayerBehaviour>();
            behaviour.myInfo = myInfo;
            ResetPlayerPosition(myZenretec, myInfo, TeamType.Team);
            ZenretecPlayer me = myZenretec;
            Avatar3D.BuildAvatar.Instance.GetUserAttribute(myInfo.user_id, attribute =>
            {
                if (me != null && attribute != null)
                {
                    me.Attribute = attribute;
                    me.Body.Initialize(attribute);
                }
            });
        }
    }

    /// <summary>The avatar of a user in the match (the local player's too), or null.</summary>
    public ZenretecPlayer GetZenretecPlayer(int userId)
    {
        if (UserManager.current != null && userId == UserManager.current.ID)
        {
            return myZenretec;
        }
        return CharacterManager.main != null ? CharacterManager.main.GetZenretecPlayer(userId) : null;
    }

    /// <summary>The prop's data in the match, or null when the table has none for it.</summary>
    public RolePropData GetRolePropData(int propId)
    {
        if (roleProps == null)
        {
            roleProps = RolePropData.ReadTable(rolePropConfigPath);
        }
        RolePropData result;
        roleProps.TryGetValue(propId, out result);
        return result;
    }

    /// <summary>Puts the player on the match's ground where it stands (the terrain's height there, one above).</summary>
    public void ResetPlayerPosition(ZenretecPlayer player, BRPlayerInfo info, TeamType team)
    {
        if (player == null)
        {
            return;
        }
        Vector3 pos = player.transform.position;
        int x = Mathf.FloorToInt(pos.x), z = Mathf.FloorToInt(pos.z);
        player.transform.position = new Vector3(pos.x, BattleRoyale3DControl.GetDefaultDirtHeight(x, z) + 1, pos.z);
        Debug.Log("[BRPlayerManager.ResetPlayerPosition] " + (info != null ? info.user_id : 0) + " (" + team + ") at " + player.transform.position);
    }
}
