using SocktProtocol.Chat3D;
using UnityEngine;

/// <summary>
/// The chat's messages from the game socket: a private message (from a user of this game or of
/// ZenretecConnect) goes to the friends' history (Friend3DManager) and to its conversation
/// (ChatMessageProxyV2).
/// </summary>
public class SocketHandlerWcMessage : SocketMessageHandler
{
    void Start()
    {
        SocketManager.Instance.RegisterMsgCallBack<ReceiveChatMessage>(WcMessage.fromCreatePrivateMsg, OnPrivateMessage);
        SocketManager.Instance.RegisterMsgCallBack<ReceiveChatMessage>(WcMessage.fromConnectPrivateMsg, OnPrivateMessage);
    }

    bool OnPrivateMessage(MsgObject txt)
    {
        ReceiveChatMessage msg = txt.ReadObject<ReceiveChatMessage>();
        Debug.Log("[SocketHandlerWcMessage] private message " + msg.sender_id + " -> " + msg.target + ": " + msg.message);
        Friend3DManager.Instance.PrivateChatMessage(msg);
        ChatMessageProxyV2.Instance.Receive(ChatChannelType.privateChat, msg);
        return true;
    }
}
