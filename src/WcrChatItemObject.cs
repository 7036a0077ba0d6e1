using System;
using SocktProtocol.Chat3D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the chat directory: the partner's name (or the team's), the last message and the unread
/// count; a tap opens the conversation.
/// </summary>
public class WcrChatItemObject : MonoBehaviour
{
    public Text nameText;
    public Text messageText;
    public Text unreadText;

    public void InitChatItem(ChatChannelType channel, ChatMessageType type, ReceiveChatMessage msg, Action<string, int, ChatChannelType> onClick, bool isTeam, int teamCount, int unread)
    {
        int partner = msg.sender_id == UserManager.current.ID ? msg.target : msg.sender_id;
        string name = isTeam ? ChatItems.UserName(msg.sender_id) + " (" + teamCount + ")" : ChatItems.UserName(partner);
        if (nameText != null)
        {
            nameText.text = name;
        }
        if (messageText != null)
        {
            messageText.text = type == ChatMessageType.normal ? msg.message : type.ToString();
        }
        if (unreadText != null)
        {
            unreadText.text = unread > 0 ? unread.ToString() : "";
        }
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => onClick(name, isTeam ? msg.target : partner, channel));
        }
    }
}
