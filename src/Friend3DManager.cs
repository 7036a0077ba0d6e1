/*
 * Runs the friend feature as a lazily created singleton that listens for friend online and offline
 * events, applies server friend updates to DataPool and shows localized tips. Friend data changes
 * go through AddFriendData or DeleteFriend, which refresh the friend list panel if it is loaded
 * and then raise ActionFriendListChange. Each panel is loaded through UIManager on its first open
 * and kept in a field, so later opens reuse it. Incoming friend requests start a looping animation
 * on a main-plane icon. Private chat messages are stored in the history data and passed to the
 * history panel when it shows that conversation.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using FenreLin.Event;

public class Friend3DManager
{
    /// <summary>
    /// Created by the Instance getter on first access.
    /// </summary>
    private static Friend3DManager instance;

    /// <summary>
    /// Icon found by SetImageFriend on first use; if the lookup fails it stays null and the next
    /// call looks again.
    /// </summary>
    GameObject imageFriend;

    public FriendList friendlist;
    public PersonProfile profile;
    public FindFriends addList;
    ChatHistory histroy;

    /// <summary>
    /// Raised by UpdateFriendList after every friend data change, even when no friend list panel is
    /// loaded.
    /// </summary>
    public System.Action ActionFriendListChange;

    public static Friend3DManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Friend3DManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Online and offline events share one handler, which reads the new state from the message
    /// payload rather than from the event type.
    /// </summary>
    public Friend3DManager()
    {
        EventDispatcher.Instance.AddEventListener(FriendEventType.FRIEND_ONLINE, this, SetFriendOnlineState);
        EventDispatcher.Instance.AddEventListener(FriendEventType.FRIEND_OFF_ONLINE, this, SetFriendOnlineState);
    }

    /// <summary>
    /// Unregisters both listeners and closes whichever panels were loaded.
    /// </summary>
    ~Friend3DManager()
    {
        EventDispatcher.Instance.RemoveEventListener(FriendEventType.FRIEND_ONLINE, this);
        EventDispatcher.Instance.RemoveEventListener(FriendEventType.FRIEND_OFF_ONLINE, this);
        imageFriend = null;
        ActionFriendListChange= null;

        if(addList != null)addList.Close();
        if(histroy != null)histroy.Close();
        if(profile != null)profile.Close();
        if(friendlist != null)friendlist.Close();
    }

    void SetFriendOnlineState(EventMessage info)
    {
        if (info == null) return;
        // A direct cast, so a payload of another type throws InvalidCastException instead of
        // reaching the null check.
        SocktProtocol.OnlineOrOffline receive = (SocktProtocol.OnlineOrOffline)info.Data;
        if (receive == null) return;

        // The state is written before the lookup, so the tip and the list refresh happen only when
        // DataPool returns data for this id.
        DataPool.SetFriendOnline(receive.id, receive.isOnline);
        FriendDataModel fdata = DataPool.GetFriendData(receive.id);
        if (fdata != null)
        {
            if (receive.isOnline)
            {
                PopupEx.ShowTips(string.Format(FenreLin.Language.LanguangeEx.Lang(this, "FRIEND_ONLINE"), fdata.nickname), PopupTxtColor.white, PopupBgColor.black);
            }
            else
            {
                PopupEx.ShowTips(string.Format(FenreLin.Language.LanguangeEx.Lang(this, "FRIEND_OFLINE"), fdata.nickname), PopupTxtColor.white, PopupBgColor.black);
            }
            UpdateFriendList();
        }
    }

    public void OtherZenretecRequest(SocktProtocol.FriendRequest request)
    {
        // The animation plays even when the friend list panel was never opened; the request itself
        // only reaches a loaded panel.
        PlayAnimation();
        if (friendlist != null)
        {
            friendlist.FriendRequest(request);
        }
    }

    public void UpdateFriendList()
    {
        if (friendlist != null)
        {
            friendlist.UpdateAllFriendList();
        }
        if (ActionFriendListChange != null) ActionFriendListChange();
    }

    public void AddFriendData(FriendDataModel data)
    {
        DataPool.AddFriendData(data);
        UpdateFriendList();
    }

    public void DeleteFriend(int id)
    {
        DataPool.DeleteFriend(id);
        UpdateFriendList();
    }

    public void AddFriend(SocktProtocol.FriendRequest receive)
    {
        // Picks the other party. For example, with sender 5 and target 9, a current user of 5
        // gives 9 and a current user of 9 gives 5.
        int id = receive.sender == UserManager.current.ID ? receive.target : receive.sender;
        PhpManager.main.GetZenretecRoleAttribute(id, (txt) =>
        {
            if (txt != null && txt != "")
            {
                // The response is a JSON list and only its first entry is used; a null or empty
                // list adds nothing.
                List<FriendDataModel> friend = Json.DeserializeJson<List<FriendDataModel>>(txt);
                FriendDataModel data = null;
                if (friend != null && friend.Count > 0)
                {
                    data = friend[0];
                    // Takes the online flag from whichever side matches id; a value of 1 means
                    // online, and any other value means offline.
                    if (receive.sender == id)
                    {
                        data.online = receive.sender_online == 1 ? true : false;
                    }
                    else if (receive.target == id)
                    {
                        data.online = receive.target_online == 1 ? true : false;
                    }
                    AddFriendData(data);

                    PopupEx.ShowTips(string.Format(FenreLin.Language.LanguangeEx.Lang(this, "FRIEND_ADDFRIEND"), data.nickname), PopupTxtColor.white, PopupBgColor.black);

                    // Quest listeners get the friend id as event data, under the enum value's
                    // name.
                    EventDispatcher.Instance.DispatchEvent(Quest.QuestFriendType.addFriend.ToString(), id);
                }
            }
        });
    }

    public void Rejected(SocktProtocol.FriendRequest receive)
    {
        int id = receive.sender == UserManager.current.ID ? receive.target : receive.sender;
        PhpManager.main.GetUserInfo(id, (txt) =>
        {
            if (txt != null && txt != "")
            {
                // Parsed as a single object here, not as a list as in AddFriend.
                FriendDataModel data = Json.DeserializeJson<FriendDataModel>(txt);
                // FRIEND_REFUSES is shown when the other party sent the request, and FRIEND_REFUSE
                // when they were its target.
                if (receive.sender == id)
                {
                    PopupEx.ShowTips(string.Format(FenreLin.Language.LanguangeEx.Lang(this, "FRIEND_REFUSES"), data.nickname), PopupTxtColor.white, PopupBgColor.black);
                }
                else if (receive.target == id)
                {
                    PopupEx.ShowTips(string.Format(FenreLin.Language.LanguangeEx.Lang(this, "FRIEND_REFUSE"), data.nickname), PopupTxtColor.white, PopupBgColor.black);
                }
            }
        }, "");
    }

    public void DeleteFriend(SocktProtocol.FriendRequest receive)
    {
        // Same other-party rule as AddFriend, with the operands in the other order.
        int id = UserManager.current.ID == receive.sender ? receive.target : receive.sender;
        FriendDataModel data = DataPool.GetFriendData(id);
        // An id that is not in DataPool is skipped entirely: no tip, no deletion and no quest
        // event.
        if (data != null)
        {
            PopupEx.ShowTips(string.Format(FenreLin.Language.LanguangeEx.Lang(this, "FRIEND_DELTEFRIENDS"), data.nickname), PopupTxtColor.white, PopupBgColor.black);
            DeleteFriend(id);

            EventDispatcher.Instance.DispatchEvent(Quest.QuestFriendType.deleteFriend.ToString(), id);
        }
    }

    public void PlayAnimation()
    {
        SetImageFriend(true);
        if (imageFriend != null && imageFriend.GetComponent<Animation>() != null)
        {
            // Setting wrapMode to Loop after Play keeps the clip repeating.
            imageFriend.GetComponent<Animation>().Play("Image_new");
            imageFriend.GetComponent<Animation>().wrapMode = WrapMode.Loop;
        }
    }

    public void OpenFriendList(Transform transf=null)
    {
        // The panel is loaded only once; if the component is missing, the field stays null and the
        // next call loads it again.
        if (friendlist == null)
        {
            friendlist = UIManager.Instance.LoadPlane(PanelEnum.FriendList).GetComponent<FriendList>();
        }
        if (friendlist != null)
        {
            friendlist.Open(transf);
        }
    }

    public void OpenProfile(int id)
    {
        if (profile == null)
        {
            profile = UIManager.Instance.LoadPlane(PanelEnum.PersonProfile).GetComponent<PersonProfile>();
        }
        if (profile != null)
        {
            profile.Open(id);
        }
    }

    public void OpenAddList()
    {
        if (addList == null)
        {
            addList = UIManager.Instance.LoadPlane(PanelEnum.FindFriends).GetComponent<FindFriends>();
        }
        if (addList != null)
        {
            addList.Open();
        }
    }

    public void OpenHistroy(int id)
    {
        if (histroy == null)
        {
            histroy = UIManager.Instance.LoadPlane(PanelEnum.ChatHistory).GetComponent<ChatHistory>();
        }
        if (histroy != null)
        {
            histroy.Open(id);
        }
    }

    public void PrivateChatMessage(SocktProtocol.Chat3D.ReceiveChatMessage msg)
    {
        int myID = UserManager.current.ID;
        // id stays 0 when the current user is neither sender nor target, and the message is then
        // stored under 0.
        int id = 0;
        if (myID == msg.sender_id)
        {
            id = msg.target;
        }
        else if (myID == msg.target)
        {
            id = msg.sender_id;
        }
        DataPool.AddHistroyData(msg, id);
        // A currentUserId of 0 means no conversation is shown, so messages stored under 0 never
        // reach the panel.
        if (histroy != null && histroy.currentUserId != 0 && histroy.currentUserId == id)
        {
            histroy.Notice(msg);
        }
    }

    public void SetImageFriend(bool value)
    {
        if (imageFriend == null)
        {
            imageFriend = UIManagerLuaEx.GetGameObject(UIManager.Instance, "MainPlane", "Image_friend");
        }
        // SetActive is called only when the state actually changes.
        if (imageFriend != null && imageFriend.activeSelf != value)
        {
            imageFriend.SetActive(value);
        }
    }
}
