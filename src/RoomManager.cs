using System.Collections.Generic;
using CustomData.Map;
using UnityEngine;

/// <summary>
/// The room the player is in inside the 3D world: its kind, id and level, and the other users in
/// it. Until a room is entered it is the outdoor world (WorldMap, id 0).
/// </summary>
public class RoomManager : MonoBehaviour
{
    public static RoomManager main;

    public MapType TYPE { get; private set; }
    public int ID { get; private set; }
    public int Level { get; private set; }

    /// <summary>The other users in the room, as the server last listed them.</summary>
    public List<SocktProtocol.WcUserPos.MoveData> Users { get; private set; }

    public bool In3DWorld
    {
        get { return TYPE == MapType.WorldMap; }
    }

    void Awake()
    {
        main = this;
        Users = new List<SocktProtocol.WcUserPos.MoveData>();
    }

    void OnDestroy()
    {
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>Makes the room the current one and asks who else is in it.</summary>
    public void Enter(MapType type, int id, int level)
    {
        Debug.Log("[RoomManager.Enter] " + type + " id=" + id + " level=" + level);
        TYPE = type;
        ID = id;
        Level = level;
        Users.Clear();
        RequestUsersInRoom();
    }

    /// <summary>The server let the player into the room it names.</summary>
    public void RequestToEnterSuccessful(SocktProtocol.WcUserPos.Joined data)
    {
        Enter((MapType)data.room_type, data.room_id, data.room_level);
    }

    /// <summary>Leaves the room for the outdoor world.</summary>
    public void Quit()
    {
        Enter(MapType.WorldMap, 0, 0);
    }

    public void RequestUsersInRoom()
    {
        var request = new SocktProtocol.WcUserPos.RequestUsersInRoom((int)TYPE, ID, Level);
        SocketManager.Instance.SendNetworkMessage(request, WcUserPos.getCurrentRoomUsersPos, ReceiveUsersInRoom);
    }

    /// <summary>Keeps the listed users except the player.</summary>
    private bool ReceiveUsersInRoom(MsgObject msg)
    {
        var data = msg.ReadObject<SocktProtocol.WcUserPos.ReceiveUsersInRoom>(true);
        if (data == null)
        {
            return true;
        }
        Users.Clear();
        if (data.data != null)
        {
            foreach (var user in data.data)
            {
                if (user != null && (UserManager.current == null || user.user_id != UserManager.current.ID))
                {
                    Users.Add(user);
                }
            }
        }
        return true;
    }
}
