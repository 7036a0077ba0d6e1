using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The capture-the-flag screens. While the player waits in the 3D world for a match
/// (IsWaiting), they stay in the match queue.
/// </summary>
public class CTFUIManager : SingletonBehaviour<CTFUIManager>
{
    public bool IsWaiting { get; set; }

    /// <summary>The room of the game being played.</summary>
    public CTFGameSpace.CTFPlayerRoomData roomData;

    private const string rolePropConfigPath = "Config/CTF/RolePropConfig";
    private Dictionary<int, RolePropData> roleProps;

    /// <summary>The prop's data in the game, or null when the table has none for it.</summary>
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

    /// <summary>Stops waiting for a match, leaving the queue (WcUserCTFInstance.leaveReadyRoom).</summary>
    public void ExitCTFWaiting()
    {
        if (!IsWaiting)
        {
            return;
        }
        IsWaiting = false;
        Debug.Log("[CTFUIManager.ExitCTFWaiting]");
        SocketManager.Instance.SendNetworkMessage(new Cmd(), WcUserCTFInstance.leaveReadyRoom);
    }
}
