using System;
using System.Collections;
using System.Collections.Generic;
using SocktProtocol.Chat3D;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The chat's messages between the game socket and the chat screens. A message that comes in is
/// kept as its conversation's last (with the count of unread ones) and dispatched to the
/// conversation's listeners ("&lt;channel&gt;.&lt;id&gt;", a ChatMsg), and UPDATEPHONE_UI (with that
/// name) tells the chat directory. History asks the server for older messages of a private chat and dispatches them
/// ("&lt;channel&gt;.&lt;id&gt;.history", a list of ChatMsg, oldest first). Voice messages are downloaded
/// to the resources' voice/ folder.
/// </summary>
public class ChatMessageProxyV2 : EventDispatcher
{
    private static ChatMessageProxyV2 instance;

    /// <summary>The last message of each conversation, by "&lt;channel&gt;.&lt;id&gt;".</summary>
    private readonly Dictionary<string, ReceiveChatMessage> conversations = new Dictionary<string, ReceiveChatMessage>();
    private readonly Dictionary<string, Coroutine> downloads = new Dictionary<string, Coroutine>();
    private int historyPartner;

    public static new ChatMessageProxyV2 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChatMessageProxyV2();
            }
            return instance;
        }
    }

    /// <summary>Forgets every conversation (at a new login).</summary>
    public static void Clear()
    {
        instance = null;
    }

    /// <summary>The conversation's id: the partner of a private chat, the team's id, 0 for the local chat.</summary>
    public static int ConversationId(ChatChannelType channel, ReceiveChatMessage msg)
    {
        if (channel == ChatChannelType.privateChat)
        {
            return msg.sender_id == UserManager.current.ID ? msg.target : msg.sender_id;
        }
        return channel == ChatChannelType.TeamChat ? msg.target : 0;
    }

    public void Receive(ChatChannelType channel, ReceiveChatMessage msg)
    {
        int id = ConversationId(channel, msg);
        string key = channel + "." + id;
        ReceiveChatMessage last;
        int unread = conversations.TryGetValue(key, out last) ? last.unread : 0;
        if (msg.sender_id != UserManager.current.ID)
        {
            unread++;
        }
        msg.unread = unread;
        conversations[key] = msg;
        DispatchEvent(key, ToChatMsg(msg));
        DispatchEvent(CommonEventType.UPDATEPHONE_UI, key);
    }

    /// <summary>Every message of the conversation is read.</summary>
    public void ReadAll(ChatChannelType channel, int id)
    {
        ReceiveChatMessage last;
        if (conversations.TryGetValue(channel + "." + id, out last) && last.unread != 0)
        {
            last.unread = 0;
            DispatchEvent(CommonEventType.UPDATEPHONE_UI, channel + "." + id);
        }
    }

    /// <summary>Asks for amount messages of the conversation before the time (0: the newest).</summary>
    public void History(ChatChannelType channel, int id, int amount, double beforeTime)
    {
        if (channel != ChatChannelType.privateChat)
        {
            // Only the private chats are kept by the server.
            DispatchEvent(channel + "." + id + ".history", new List<ChatMsg>());
            return;
        }
        historyPartner = id;
        SocketManager.Instance.RegisterMsgCallBack<UnreadOrHistoryMessage>(WcPrivateMessage.historyMessage, OnHistory);
        SocketManager.Instance.SendNetworkMessage(new GetPrivateHistoryMessage { number = amount, before_time = beforeTime, friend_id = id });
    }

    private bool OnHistory(MsgObject txt)
    {
        UnreadOrHistoryMessage reply = txt.ReadObject<UnreadOrHistoryMessage>();
        List<ChatMsg> list = new List<ChatMsg>();
        if (reply != null && reply.list != null)
        {
            foreach (UOHMessage m in reply.list)
            {
                list.Add(new ChatMsg { client_id = m.client_id, sender = m.sender, time = m.time.ToString("R"), type = (ChatMessageType)m.type, message = m.message });
            }
        }
        DispatchEvent(ChatChannelType.privateChat + "." + historyPartner + ".history", list);
        return true;
    }

    /// <summary>The last message of each private and team chat.</summary>
    public List<ReceiveChatMessage> GetMsgRecentlyList()
    {
        return Conversations(key => !key.StartsWith(ChatChannelType.localChat + "."));
    }

    /// <summary>The last message of each private chat with a user who is no friend.</summary>
    public List<ReceiveChatMessage> GetMsgNewFriendsList()
    {
        return Conversations(key => key.StartsWith(ChatChannelType.privateChat + ".")
            && DataPool.GetFriendData(int.Parse(key.Substring(key.IndexOf('.') + 1))) == null);
    }

    public List<ReceiveChatMessage> GetMsgTeamList()
    {
        return Conversations(key => key.StartsWith(ChatChannelType.TeamChat + "."));
    }

    private List<ReceiveChatMessage> Conversations(Predicate<string> match)
    {
        List<ReceiveChatMessage> list = new List<ReceiveChatMessage>();
        foreach (KeyValuePair<string, ReceiveChatMessage> pair in conversations)
        {
            if (match(pair.Key))
            {
                list.Add(pair.Value);
            }
        }
        return list;
    }

    public static ChatMsg ToChatMsg(ReceiveChatMessage msg)
    {
        return new ChatMsg { client_id = msg.client_id, sender = msg.sender_id, time = msg.time, type = msg.type, message = msg.message };
    }

    /// <summary>
    /// Downloads the voice message (its text is "length^url"); progress(id, 0..1) while it comes,
    /// done(id, ok) at the end.
    /// </summary>
    public void DownVoice(string message, string id, Action<string, float> progress, Action<string, bool> done)
    {
        CancelDownVoice(id);
        string url = message.Substring(message.IndexOf('^') + 1);
        downloads[id] = ChatManager.Instance.StartCoroutine(Download(url, id, progress, done));
    }

    public void CancelDownVoice(string id)
    {
        Coroutine download;
        if (downloads.TryGetValue(id, out download))
        {
            downloads.Remove(id);
            ChatManager.Instance.StopCoroutine(download);
        }
    }

    private IEnumerator Download(string url, string id, Action<string, float> progress, Action<string, bool> done)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        request.SendWebRequest();
        while (!request.isDone)
        {
            progress(id, request.downloadProgress);
            yield return null;
        }
        downloads.Remove(id);
        bool ok = !request.isNetworkError && !request.isHttpError;
        if (ok)
        {
            ResourceManager.WriteFile(ResourceManager.GetResourceWritePath() + ChatManager.VoicePath(id), request.downloadHandler.data);
            progress(id, 1f);
        }
        done(id, ok);
    }
}
