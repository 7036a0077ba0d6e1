/*
 * Window for looking up a user by the text typed into the search field. Start wires the return,
 * search and close buttons, the on-screen keyboard hook, and the keyboard Enter event, which runs
 * the same search as the button. OnSearchadd sends the query through PhpManager and turns the
 * reply into a localized error, a closed window, or a FriendDataModel shown as one clickable
 * result. isRequesting allows only one search in flight at a time. Clicking the result closes the
 * window and opens that user's profile.
 */
using CustomUI;
using UnityEngine;
using UnityEngine.UI;
using CharacterSpace;
using FenreLin.Language;
using FenreLin.UI;
using FenreLin.Event;

public class FindFriends : Window
{
    public CustomInputField inputSearchField;
    public Transform searchFriendParent;
    public GameObject netSearchGame;
    public Text errorTips;
    public GameObject loading;
    /// <summary>
    /// Set when a search is sent and cleared by every reply except "200", which closes the window
    /// instead.
    /// </summary>
    bool isRequesting;

    protected override void OnDestroy()
    {
        errorTips = null;
        inputSearchField = null;
        searchFriendParent = null;
        netSearchGame = loading = null;
        base.OnDestroy();
    }

    protected override void Start()
    {
        base.Start();
        UIManager.Instance.AddMEvt(PanelEnum.FindFriends, "Btn_ReturnFriendList", this, UIEventType.mouseClick, OnReturn);
        inputSearchField.OnSelectEvent += ZenretecKeyBoard.OnActiveCustionInputFiled;
        UIManager.Instance.AddMEvt(PanelEnum.FindFriends, "Btn_Searchadd", this, UIEventType.mouseClick, OnSearchadd);
		UIManager.Instance.AddMEvt(PanelEnum.FindFriends, "Btn_Closeadd", this, UIEventType.mouseClick, OnClose);
        netSearchGame.gameObject.SetActive(false);
        EventDispatcher.Instance.AddEventListener(CommonEventType.KEYBOARD_INPUT_ENTER, this, OnEnter);
    }

    public override void Open(params object[] args)
    {
        // Each opening starts with no spinner and no earlier result showing.
        SetLoading(false);
        SetResultItem(false);
        base.Open(args);
    }

    protected override void OnCloseComplete()
    {
        // Removes the Enter listener added in Start before the panel is handed to UIManager for
        // destruction.
        EventDispatcher.Instance.RemoveEventListener(CommonEventType.KEYBOARD_INPUT_ENTER, this);
        gameObject.SetActive(false);
        UIManager.Instance.DestroyPlane(PanelEnum.FindFriends, false);
    }

    void OnEnter(EventMessage evt)
    {
        OnSearchadd(null);
    }

    void ShowResult(FriendDataModel data) {
        SetLoading(false);
        isRequesting = false;
        // A missing result, or one whose id is the current user's own, hides the result item.
        if (data != null && data.id != UserManager.current.ID)
        {
            if (netSearchGame != null)
            {
                SetResultItem(true);
                FriendItemObject itemObj = netSearchGame.GetComponent<FriendItemObject>();
                if (itemObj != null)
                {
                    itemObj.Init(data, data.online, OnMouseClick);
                }
            }
        }
        else
        {
            SetResultItem(false);
        }
    }

    public void OnClose(GameObject go)
    {
        Close();
    }

    void OnMouseClick(RoleAttribute userInfo, FriendList.OpreateEnum type)
    {
        Close();
        Friend3DManager.Instance.OpenProfile(userInfo.id);
    }

    void OnReturn(GameObject go)
    {
        // The friend list is opened before this window closes.
        Friend3DManager.Instance.OpenFriendList(null);
        Close();
    }

    public void OnSearchadd(GameObject go)
    {
        // Ignores clicks and Enter presses while a search is still waiting for its reply.
        if (isRequesting)
        {
            return;
        }
        isRequesting = true;
        SetLoading(true);
        if (netSearchGame != null)
        {
            netSearchGame.SetActive(false);
        }
        ErrorTips("");
        PhpManager.main.SearchFriend(inputSearchField.text, delegate (string txt) {
            if (!string.IsNullOrEmpty(txt))
            {
                // Status codes arrive as plain text: "404" or "403" show the FRIEND_ONFRIEND text
                // and "200" closes the window; any other non-empty reply is parsed as JSON.
                if (txt == "404" || txt == "403")
                {
                    isRequesting = false;
                    ErrorTips(LanguangeEx.Lang(this, "FRIEND_ONFRIEND"));
                    SetLoading(false);
                    return;
                }else if (txt == "200")
                {
                    Close();
                    return;
                }
                FriendDataModel frienditems = txt.DeserializeJson<FriendDataModel>();
                ShowResult(frienditems);
            }
            else
            {
                // An empty reply ends the request and hides the spinner.
                isRequesting = false;
                SetLoading(false);
            }
        });
    }
    private void SetResultItem(bool value)
    {
        // These setters skip unassigned references and only change the object or text when the
        // value differs.
        if (netSearchGame != null && netSearchGame.activeSelf != value)
        {
            netSearchGame.gameObject.SetActive(value);
        }
    }
    private void ErrorTips(string value)
    {
        if (errorTips!=null && errorTips.text != value)
        {
            errorTips.text = value;
        }
    }
    private void SetLoading(bool value) {
        if(loading != null && loading.activeSelf != value)
        {
            loading.gameObject.SetActive(value);
        }
    }

    
}
