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
