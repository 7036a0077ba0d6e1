using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The friend list panel (PanelEnum.FriendList): the user's friends from DataPool and the friend
/// requests that came in while it is loaded.
/// </summary>
public class FriendList : Window
{
    /// <summary>What a tap on a friend's row does.</summary>
    public enum OpreateEnum
    {
        Open
    }

    public readonly List<SocktProtocol.FriendRequest> requests = new List<SocktProtocol.FriendRequest>();
    public List<FriendDataModel> friends = new List<FriendDataModel>();

    public void Open(Transform parent)
    {
        if (parent != null)
        {
            transform.SetParent(parent, false);
        }
        base.Open();
        UpdateAllFriendList();
    }

    public void FriendRequest(SocktProtocol.FriendRequest request)
    {
        requests.Add(request);
    }

    public void UpdateAllFriendList()
    {
        friends = new List<FriendDataModel>(DataPool.GetFriendDataList());
    }

    protected override void OnCloseComplete()
    {
        Friend3DManager.Instance.friendlist = null;
        UIManager.Instance.DestroyPlane(PanelEnum.FriendList, false);
    }
}
