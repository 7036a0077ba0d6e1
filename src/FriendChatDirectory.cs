/*
 * Lists chat conversations for one of three panel kinds, recent chats, new friends or team chats,
 * chosen by panelType. The list is rebuilt from ChatMessageProxyV2 when the object is enabled and
 * when the proxy raises UPDATEPHONE_UI while it is active, and it is emptied on disable. Each
 * rebuild copies and sorts the proxy's list, then after 0.1 seconds fills the looped scroll view,
 * whose cells are bound by UpdateAllFriendsListItem. Clicking a conversation dispatches
 * OPEN_CHATVIEW with its name, id and channel type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SocktProtocol.Chat3D;
using FenreLin.Event;

//聊天目录（最近联系人，新朋友，聊天室）
public class FriendChatDirectory : MonoBehaviour
{
    List<ReceiveChatMessage> allChatsList = new List<ReceiveChatMessage>();
    public LoopVerticalScrollRect allChatsRolllist;

    public enum ChatPanleType
    {
        Recently,
        NewFriends,
        Team
    }
    public ChatPanleType panelType;
    /// <summary>
    /// Scratch value rewritten for each cell before it is passed to InitChatItem.
    /// </summary>
    ChatChannelType chatType;

    public Button backBtn;

    void Awake()
    {
        ChatMessageProxyV2.Instance.AddEventListener(CommonEventType.UPDATEPHONE_UI, this, OnUpdateMsg);
        if (backBtn != null)
        {
            backBtn.onClick.AddListener(OnBackBtnClicked);
        }
    }

    private void OnBackBtnClicked()
    {
        gameObject.SetActive(false);
    }

    void OnUpdateMsg(EventMessage info)
    {
        // Events without valid data are ignored, and an inactive panel skips the rebuild because
        // OnEnable does it.
        if (!info.CheckData()) return;

        if (gameObject.activeInHierarchy)
        {
            UpdateChartDirectory();
        }
    }

    void OnEnable()
    {
        UpdateChartDirectory();
    }

    void OnDisable()
    {
        // Refilling with zero cells leaves no old rows for the next enable.
        allChatsList.Clear();
        UptateLoopList();
    }

    //更新显示
    void UpdateChartDirectory()
    {
        // An unmatched panel type or a null list from the proxy returns early and leaves the
        // current list unchanged.
        List<ReceiveChatMessage> panelList = null;
        switch (panelType)
        {
            case ChatPanleType.Recently:
                panelList = ChatMessageProxyV2.Instance.GetMsgRecentlyList();
                break;
            case ChatPanleType.NewFriends:
                panelList = ChatMessageProxyV2.Instance.GetMsgNewFriendsList();
                break;
            case ChatPanleType.Team:
                panelList = ChatMessageProxyV2.Instance.GetMsgTeamList();
                break;
        }
        if (panelList == null) return;
        allChatsList.Clear();
        allChatsList.AddRange(panelList);
        // Copied into its own list, so sorting leaves the proxy's order alone; the negated ordinal
        // compare puts the largest time string first, which matches numeric order only when the
        // strings have equal length.
        allChatsList.Sort((ReceiveChatMessage x, ReceiveChatMessage y) => { return -string.Compare(x.time, y.time, StringComparison.Ordinal); });
        Invoke("UptateLoopList", .1f);
    }



    void UptateLoopList()
    {
        if (allChatsRolllist != null)
        {
            allChatsRolllist.totalCount = allChatsList.Count;
            allChatsRolllist.UpdateCell = UpdateAllFriendsListItem;
            allChatsRolllist.RefillCells();
        }
    }
    void UpdateAllFriendsListItem(Transform item, int index)
    {
        if (allChatsList.Count > index && index >= 0)
        {
            item.gameObject.SetActive(true);

            WcrChatItemObject chatItemObj = item.GetComponent<WcrChatItemObject>();
            if (chatItemObj == null)
                return;
            // A conversation counts as a team chat when it has a last_sent_users list, and that
            // list's size is passed as the member count; on the Recently panel this also picks the
            // channel type.
            bool isTeam = allChatsList[index].last_sent_users != null;
            int teamUserCount = 0;
            if (isTeam)
            {
                teamUserCount = allChatsList[index].last_sent_users.Count;
            }
            switch (panelType)
            {
                case ChatPanleType.Recently:
                    chatType = isTeam ? ChatChannelType.TeamChat : ChatChannelType.privateChat;
                    break;
                case ChatPanleType.NewFriends:
                    chatType = ChatChannelType.privateChat;
                    break;
                case ChatPanleType.Team:
                    chatType = ChatChannelType.TeamChat;
                    break;
            }
            chatItemObj.InitChatItem(chatType, allChatsList[index].type, allChatsList[index], OnChatClick, isTeam, teamUserCount, allChatsList[index].unread);
        }
        else
        {
            // Cells past the end of the list are hidden.
            item.gameObject.SetActive(false);
        }
    }

    void OnChatClick(string uName, int userID, ChatChannelType chatType)
    {
        ChatView.Openparameters para = new ChatView.Openparameters();
        para.type = chatType;
        para.id = userID;
        para.name = uName;
        EventDispatcher.Instance.DispatchEvent(CommonEventType.OPEN_CHATVIEW, para);
    }

    void OnDestroy()
    {
        allChatsRolllist = null;
        // Drops every listener this object holds on both dispatchers.
        EventDispatcher.Instance.RemoveAllEventListener(this);
        ChatMessageProxyV2.Instance.RemoveAllEventListener(this);
    }
}
