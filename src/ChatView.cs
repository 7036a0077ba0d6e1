/*
 * Shows one chat channel as a recycled scrolling list of ChatMsg items, opened by an OPEN_CHATVIEW
 * event whose Openparameters choose the channel type and target id. Opening subscribes to
 * ChatMessageProxyV2 events keyed "type.id" for live messages and "type.id.history" for history
 * pages, then requests the first page after a short delay. Pulling the list past dragTopYLimit
 * asks for the next, older page. Every incoming batch goes through RefreshDataList, which uses the
 * message source and the scroll position to decide whether to jump, scroll or just append. Closing
 * scales the panel to zero and broadcasts EXIT_VIEW.
 */
using cn.sharesdk.unity3d;
using SocktProtocol.Chat3D;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenreLin.Event;
using FenreLin.UI;
using ChatMessages = System.Collections.Generic.List<SocktProtocol.Chat3D.ChatMsg>;

/// <summary>
/// 聊天列表
/// </summary>
public class ChatView : ScrollCtrlBase<ChatMsg>
{
    /// <summary>
    /// Payload carried as the data of an OPEN_CHATVIEW event: type and id select the channel passed
    /// to Init, and name becomes the title text.
    /// </summary>
    public struct Openparameters
    {
        public ChatChannelType type;
        public int id;
        public string name;
    }
    public PanelEnum myPanelName;
    /// <summary>
    /// current and target start at None and -1, so the first Init call takes the subscribe branch
    /// unless it is called with exactly that pair.
    /// </summary>
    public ChatChannelType current = ChatChannelType.None;
    public int target = -1;
    /// <summary>
    /// True while a history request is outstanding; it stops OnValueChanged from sending another,
    /// and Loading(false) clears it when a page arrives.
    /// </summary>
    private bool isGetHistorying = false;
    private bool isGetHistory = true;
    /// <summary>
    /// 要查询的历史消息的数量
    /// </summary>
    public int needGetHistoryAmount = 15;
    /// <summary>
    /// Threshold for both the scroll y value and the vertical velocity; for example, a y of -0.01
    /// with a velocity of -0.5 are both under -0.007 and trigger GetHistory.
    /// </summary>
    public float dragTopYLimit = -0.007f;

    /// <summary>
    /// 第一个消息的发生时间
    /// </summary>
    public double historyMsglastTime = 0;    
    /// <summary>
    /// Static, so all views share it; OnDestroy clears and nulls it, and Awake creates it again.
    /// </summary>
    public static Dictionary<string,string> timeCache;

    public DateTime ChatOpenTime;
    public static TimeSpan timeSpan;

    public float scrollSmoothTime;

    /// <summary>
    /// Standard shrinks the scale by this factor and enlarges sizeDelta by it, so the panel keeps
    /// the Area's on-screen size while laying out at the larger size.
    /// </summary>
    private float scaleX = 3.1851f;//1080 / 339;


    /// <summary>
    /// Unsubscribes from both dispatchers and from the tick, so no callback reaches a destroyed
    /// view, and drops the shared time cache.
    /// </summary>
    protected void OnDestroy()
    {
        
        ChatMessageProxyV2.Instance.RemoveAllEventListener(this);        
        EventDispatcher.Instance.RemoveAllEventListener(this);
        timeCache.Clear();
        timeCache = null;
        SingletonBehaviour<TimeToolDown>.Instance.RemoveTimeDownAction(OnTimeTick);
    }

    /// <summary>
    /// Hides itself at once, so Start is deferred until the first SetView(true). The event
    /// listeners registered here are what let an OPEN_CHATVIEW event reach this view while it is
    /// inactive.
    /// </summary>
    private void Awake()
    {
        gameObject.SetActive(false);
        EventDispatcher.Instance.AddEventListener(CommonEventType.OPEN_CHATVIEW, this, OpenChatView);
        EventDispatcher.Instance.AddEventListener(ChatEventType.CLEAR_ALL, this, OnClear);
        timeCache = new Dictionary<string, string>();
        ChatOpenTime = TimeTool.UnixTimeStampToDateTime(TimeTool.GetLocalServerTime());
        timeSpan = new TimeSpan(ChatOpenTime.Ticks);
        SingletonBehaviour<TimeToolDown>.Instance.StartAddTimeDownAaction(OnTimeTick);
    }

    /// <summary>
    /// A byte counter; subtracting 60 keeps it between 0 and 59 after each check.
    /// </summary>
    byte timeTickAmount = 0;
    /// <summary>
    /// On every 60th tick, compares the day of the month of the current server time with
    /// ChatOpenTime; when they differ, it resets the cache and the open time and refills the cells.
    /// </summary>
    private void OnTimeTick()
    {
        timeTickAmount++;
        if(timeTickAmount >= 60)
        {
            timeTickAmount -= 60;
            DateTime now = TimeTool.UnixTimeStampToDateTime(TimeTool.GetLocalServerTime());

            if (now.Day - ChatOpenTime.Day != 0)
            {
                timeCache.Clear();
                ChatOpenTime = now;
                timeSpan = new TimeSpan(ChatOpenTime.Ticks);
                srollrect.RefillCells();
            }
        }
    }

    /// <summary>
    /// Installs OnUpdateCell1 as the cell filler before the first refill; existing onValueChanged
    /// listeners are removed first, so only OnValueChanged stays attached.
    /// </summary>
    protected void Start()
    {
        UIManagerEx.AddMEvt(UIManager.Instance, myPanelName, "btnClose", this, UIEventType.mouseClick, OnClose);
        srollrect.UpdateCell = OnUpdateCell1;
        srollrect.RefillCells();
        srollrect.onValueChanged.RemoveAllListeners();
        srollrect.onValueChanged.AddListener(OnValueChanged);
    }

    /// <summary>
    /// Chooses by how many items lie beyond itemTypeEnd: more than 3 uses GotoEnd, otherwise
    /// _MoveEnd. Each runs after 0.1 s, and a pending call of the same kind is cancelled, so rapid
    /// calls collapse into one.
    /// </summary>
    public void MoveEnd()
    {
        if (srollrect.totalCount - srollrect.itemTypeEnd > 3)
        {
            CancelInvoke("GotoEnd");
            Invoke("GotoEnd", 0.1f);
        }
        else
        {
            CancelInvoke("_MoveEnd");
            Invoke("_MoveEnd", 0.1f);
        }
    }

    private void _MoveEnd()
    {
        MoveEnd(1000);
    }

    public bool isOpen = false;
    /// <summary>
    /// Closing sets the scale to zero instead of deactivating, so listeners and the tick keep
    /// running; opening restores the size through Standard and brings the panel to the front.
    /// </summary>
    private void SetView(bool isOpen)
    {
        this.isOpen = isOpen;
        if (isOpen)
        {
            if (ZenretecKeyBoard.CHROME_BOOK)
            {
                Standard();
            }
            else
            {
                Standard();
            }
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);
            gameObject.transform.SetAsLastSibling();
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Example: an Area 339 wide gives a sizeDelta.x of about 1079.8 at a scale of 1/3.1851, so the
    /// panel still spans 339 units on screen.
    /// </summary>
    private void Standard()
    {
        transform.localScale = Vector3.one / scaleX;
        RectTransform area = UIManager.Instance.GetObject<RectTransform>(myPanelName, "Area");
        if (area != null)
        {
            RectTransform rf = transform as RectTransform;
            rf.anchorMin = rf.anchorMax = Vector2.one * 0.5f;
            rf.sizeDelta = new Vector2(area.rect.width * scaleX,area.rect.height * scaleX);
        }
    }

    public Vector2 dragChenged;
    /// <summary>
    /// Stores the latest position in dragChenged and requests older history only when no request is
    /// already loading.
    /// </summary>
    private void OnValueChanged(Vector2 arg0)
    {
        dragChenged = arg0;
        if(arg0.y < dragTopYLimit && srollrect.velocity.y < dragTopYLimit && !isGetHistorying)
        {
            GetHistory();
        }
    }

    /// <summary>
    /// Cell callback from the scroll rect: each valid index gets its message plus the one before it
    /// (null for index 0), and indexes outside the list clear the cell.
    /// </summary>
    private void OnUpdateCell1(Transform item, int index)
    {
        if (index < list.Count && index >= 0)
        {
            ChatItems items = item.GetComponent<ChatItems>();
            if(items == null)
            {
                return;
            }
            items.RefreshV2(list[index], index == 0 ? null : list[index - 1]);
        }
        else
        {
            ChatItems items = item.GetComponent<ChatItems>();
            if (items != null)
            {
                items.Clear();
            }
        }
    }



    private void OnClear(EventMessage info)
    {
        Init();
    }

    bool isDrag;
    /// <summary>
    /// Ignores events without data; otherwise it switches to the requested channel and sets the
    /// title.
    /// </summary>
    private void OpenChatView(EventMessage info)
    {
        if (info.CheckData())
        {
            Openparameters para = (Openparameters)info.Data;
            Init(para.type, para.id);
            UIEx.SetText(UIManagerEx.GetGameObject(UIManager.Instance, myPanelName, "txtTitle"), para.name);
        }
    }
    /// <summary>
    /// EXIT_VIEW is also heard by ChatVoice items, which stop any voice that is playing.
    /// </summary>
    private void OnClose(GameObject obj)
    {
        SetView(false);
        ChatMessageProxyV2.Instance.DispatchEvent(ChatEventType.EXIT_VIEW);
    }

    /// <summary>
    /// MyNew: with more than 10 items beyond itemTypeEnd it jumps with GotoEnd, otherwise it
    /// scrolls with MoveEnd. otherNew: with fewer than 3 it scrolls to show the message, otherwise
    /// it only calls Add, so a reader who has scrolled up is not moved.
    /// </summary>
    private void RefreshDataList(List<ChatMsg> ls, MsgInsertEnum msgInsetType)
    {
        float srollrectCount = (srollrect.totalCount - srollrect.itemTypeEnd);

        switch(msgInsetType)
        {
            case MsgInsertEnum.MyNew:
                if (srollrectCount > 10)
                {
                    GotoEnd(ls);
                }
                else
                {
                    MoveEnd(ls, 1000);
                }
                
                break;
            case MsgInsertEnum.otherNew:
                if (srollrectCount < 3)
                {
                    MoveEnd(ls, 1000);
                }
                else
                {
                    Add(ls);
                }
                break;
            // An empty list takes the whole page, refills from the end and scrolls to the bottom
            // after 0.3 s; a non-empty list gets the page inserted at the front.
            case MsgInsertEnum.History:
                if(list.Count == 0)
                {
                    list.InsertRange(0, ls);
                    srollrect.totalCount = list.Count;
                    srollrect.RefillCellsFromEnd();
                    Invoke("_MoveEnd", 0.3f);
                }
                else
                {
                    InsertFirst(ls);
                    if(list.Count == ls.Count)
                    {
                        srollrect.RefillCells();
                    }
                }
                
                break;
        }
    }

    /// <summary>
    /// For the same channel it only marks messages read. A new channel must drop the old listeners
    /// while current and target still form the old key, then store the new pair, reset and
    /// subscribe with the new key.
    /// </summary>
    public void Init(ChatChannelType type, int id)
    {
        SetView(true);

        if (current == type && target == id)
        {
            ChatMessageProxyV2.Instance.ReadAll(current, target);
        }
        else
        {
            ChatMessageProxyV2.Instance.RemoveEventListener(current + "." + target + ".history", this);
            ChatMessageProxyV2.Instance.RemoveEventListener(current + "." + target,this);
            current = type;
            target = id;
            isDrag = false;
            Init();

            ChatMessageProxyV2.Instance.AddEventListener(type + "." + id + ".history", this, OnReceiveHistory);
            ChatMessageProxyV2.Instance.AddEventListener(type + "." + id, this, OnReceive);

            // localChat channels are not marked read here.
            if (current != ChatChannelType.localChat)
            {
                ChatMessageProxyV2.Instance.ReadAll(current, target);
            }

        }

    }

    /// <summary>
    /// Resets paging to the first request, shows the loading indicator, empties the list and
    /// schedules a single GetHistory in 0.2 s, cancelling any earlier pending one.
    /// </summary>
    private void Init()
    {
        historyMsglastTime = 0;
        isGetHistory = true;
        Loading(true);
        list.Clear();
        srollrect.totalCount = list.Count;
        srollrect.RefillCells();

        CancelInvoke("GetHistory");
        Invoke("GetHistory", 0.2f);
    }
    /// <summary>
    /// Requests needGetHistoryAmount messages relative to historyMsglastTime; a negative time means
    /// history has run out, so nothing is sent.
    /// </summary>
    private void GetHistory()
    {
        if (!isGetHistory)
        {
            return;
        }
        if (historyMsglastTime >= 0)
        {
            isGetHistorying = true;
            ChatMessageProxyV2.Instance.History(current, target, needGetHistoryAmount, historyMsglastTime);
        }
    }
    private void Loading(bool v)
    {
        isGetHistorying = v;
        UIManagerEx.SetActive(UIManager.Instance, myPanelName, "chatLoading", isGetHistorying);
    }
    /// <summary>
    /// A page counts as the end of history when it is empty or its last message has the same
    /// client_id as the current first one; then historyMsglastTime becomes -10000. Otherwise the
    /// page is prepended and the first message's time becomes the next cursor. Either way the
    /// pending call is cancelled and loading ends.
    /// </summary>
    private void OnReceiveHistory(EventMessage info)
    {
        if (info.CheckData())
        {
            List<ChatMsg> ls = info.Read<ChatMessages>();
            bool isSave = true;
            if (ls.Count == 0)
            {
                isSave = false;
            }
            else if (list.Count > 0 && ls[ls.Count - 1].client_id == list[0].client_id)
            {
                isSave = false;
            }
            if (isSave)
            {
                RefreshDataList(ls, MsgInsertEnum.History);
                if (list.Count > 0)
                {
                    // If parsing fails, TryParse writes 0, the same value Init uses for the first
                    // request.
                    double.TryParse(list[0].time,out historyMsglastTime);
                }
            }
            else
            {
                historyMsglastTime = -10000;
            }
            CancelInvoke("GetHistory");
            Loading(false);
        }
    }
    /// <summary>
    /// Messages from other users mark the channel read when the view is open and not localChat,
    /// then go in as otherNew; the user's own messages go in as MyNew.
    /// </summary>
    private void OnReceive(EventMessage info)
    {
        if (info.CheckData())
        {
            ChatMsg cm = info.Read<ChatMsg>();
            if (cm.sender != UserManager.current.ID)
            {
                if(isOpen && current != ChatChannelType.localChat)
                {
                    ChatMessageProxyV2.Instance.ReadAll(current, target);
                }
                RefreshDataList(new List<ChatMsg>() { cm }, MsgInsertEnum.otherNew);
            }
            else
            {
                RefreshDataList(new List<ChatMsg>() { cm }, MsgInsertEnum.MyNew);
            }
        }
    }
}
