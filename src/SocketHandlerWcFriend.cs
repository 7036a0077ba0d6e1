/*
 * Registers one socket callback per friend message kind when Start runs; each callback reads the
 * body as the type it was registered with, passes it on, and reports the message as handled by
 * returning true.
 */
using SocktProtocol;

/// <summary>
/// The friends' messages from the game socket: a friend online or gone (WcChatList.online, to
/// FriendEventType's listeners), and the friend requests, additions, rejections and deletions,
/// which Friend3DManager acts on.
/// </summary>
public class SocketHandlerWcFriend : SocketMessageHandler
{
    void Start()
    {
        SocketManager.Instance.RegisterMsgCallBack<OnlineOrOffline>(WcChatList.online, OnOnline);
        // The request, addition, rejection and deletion messages share the FriendRequest body and
        // differ only in which Friend3DManager method receives it.
        SocketManager.Instance.RegisterMsgCallBack<FriendRequest>(WcFriend.request, OnRequest);
        SocketManager.Instance.RegisterMsgCallBack<FriendRequest>(WcFriend.addFriend, OnAddFriend);
        SocketManager.Instance.RegisterMsgCallBack<FriendRequest>(WcFriend.rejected, OnRejected);
        SocketManager.Instance.RegisterMsgCallBack<FriendRequest>(WcFriend.deleteFriend, OnDeleteFriend);
    }

    bool OnOnline(MsgObject txt)
    {
        OnlineOrOffline data = txt.ReadObject<OnlineOrOffline>();
        // The online flag picks the event, and the whole notice travels as the event's data.
        EventDispatcher.Instance.DispatchEvent(data.isOnline ? FriendEventType.FRIEND_ONLINE : FriendEventType.FRIEND_OFF_ONLINE, data);
        return true;
    }

    bool OnRequest(MsgObject txt)
    {
        Friend3DManager.Instance.OtherZenretecRequest(txt.ReadObject<FriendRequest>());
        return true;
    }

    bool OnAddFriend(MsgObject txt)
    {
        Friend3DManager.Instance.AddFriend(txt.ReadObject<FriendRequest>());
        return true;
    }

    bool OnRejected(MsgObject txt)
    {
        Friend3DManager.Instance.Rejected(txt.ReadObject<FriendRequest>());
        return true;
    }

    bool OnDeleteFriend(MsgObject txt)
    {
        Friend3DManager.Instance.DeleteFriend(txt.ReadObject<FriendRequest>());
        return true;
    }
}
