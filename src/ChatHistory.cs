/*
 * Shows one user's chat history in a scroll view and keeps it up to date. Open takes the user id
 * from its first argument and asks DataPool for limitCount messages; RequestComplete appends an
 * item for each message and then starts _CreateMessage. _CreateMessage scrolls to the bottom and
 * from then on turns each message queued by Notice into an item, one at a time with frame waits
 * between them. Update watches for the content being dragged down past the top, then requests
 * older messages and inserts them above the existing ones.
 */
using SocktProtocol.Chat3D;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FenreLin.UI;

public class ChatHistory : Window
{
    /// <summary>
    /// New live messages are appended at the end and older history is inserted at index 0, so
    /// trimming from index 0 drops the earliest entries; CreateItem reads neighbouring entries'
    /// data.time.
    /// </summary>
    private List<MessageItem> histroyListGameObjects = new List<MessageItem>();

    [HideInInspector]
    public int currentUserId;

    /// <summary>
    /// True while a request for older messages is pending; it blocks a second request, keeps the
    /// loading indicator on and stops MessageHandle from scrolling to the bottom; _ResetPosion
    /// clears it.
    /// </summary>
    private bool isReadHorstory;

    public RectTransform Layout;

    public ScrollRect rect;

    public GameObject loading;

    List<ReceiveChatMessage> messageQueue = new List<ReceiveChatMessage>();

    /// <summary>
    /// Number of messages asked for per history request, and the item count MessageHandle trims
    /// back to after each live message.
    /// </summary>
    public int limitCount = 10;

    public static int messageHight = 717;

    protected override void OnDestroy()
    {
        rect = null;
        Layout = null;
        loading = null;
        if (messageQueue != null) messageQueue.Clear();
        if (histroyListGameObjects != null) histroyListGameObjects.Clear();
        base.OnDestroy();
    }

    protected override void Start()
    {
        base.Start();
        UIManager.Instance.AddMEvt("ChatHistory", "Btn_Closehistroy", this, UIEventType.mouseClick, OnClose);
    }

    void OnClose(GameObject obj)
    {
        Close();
    }

    void Update()
    {
        // An offset below -150 means the content has been dragged down past its top; the flag
        // makes this fire once until _ResetPosion clears it.
        if (Layout.anchoredPosition.y < -150 && !isReadHorstory)
        {
            isReadHorstory = true;
            loading.SetActive(true);
            AddHistroyMessageHandle();
            return;
        }
        if (!isReadHorstory)
        {
            loading.SetActive(false);
        }
    }

    public override void Open(params object[] args)
    {
        base.Open(args);

        if (args != null)
        {
            // The first argument must be the user id boxed as an int; the first request passes a
            // time of 0 instead of an item's time.
            this.currentUserId = (int)args[0];
            DataPool.GetHistroyRecordMessage(currentUserId, limitCount, 0, RequestComplete);
        }
    }

    protected override void OnCloseComplete()
    {
        base.OnCloseComplete();
        // Reset so a later Open starts empty: queued live messages are dropped and every item
        // GameObject is destroyed before the panel is handed to UIManager.
        currentUserId = 0;
        StopCoroutine(_CreateMessage());
        messageQueue.Clear();
        clear();
        gameObject.SetActive(false);
        UIManager.Instance.DestroyPlane(PanelEnum.ChatHistory, false);
    }

    void RequestComplete(List<ReceiveChatMessage> list, double time)
    {
        for (int i = 0; i < list.Count; i++)
        {
            var data = list[i];
            // Index of the currently last item, so each message is compared with the one appended
            // just before it; the first message uses the time passed in by the request instead.
            var index = histroyListGameObjects.Count - 1;
            var frist = i == 0 ? 1 : 0;
            GameObject obj = CreateItem(data, index, frist == 1, time);
            if (obj != null)
            {
                histroyListGameObjects.Add(obj.GetComponent<MessageItem>());
            }
        }
        StartCoroutine(_CreateMessage());
    }

    IEnumerator _CreateMessage()
    {
        yield return new WaitForEndOfFrame();
        // 0 is the bottom of a vertical ScrollRect; the frame wait comes first so the items just
        // created exist before the view is moved.
        rect.verticalNormalizedPosition = 0f;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // The queue head is removed only after MessageHandle has used it and another frame has
            // passed, so messages arriving meanwhile wait their turn.
            if (messageQueue.Count > 0)
            {
                MessageHandle();
                yield return new WaitForEndOfFrame();
                messageQueue.RemoveAt(0);
                if (histroyListGameObjects.Count > limitCount)
                {
                    UIManager.Instance.GetGameObject("ChatHistory", "histroyLayout").SetActive(true);
                    DestroyImmediate(histroyListGameObjects[0]);
                    histroyListGameObjects.RemoveAt(0);
                }
            }
        }
    }

    private void AddHistroyMessageHandle()
    {
        double lastTime = 0d;
        if (histroyListGameObjects.Count > 0)
        {
            // The earliest loaded item's time is the cursor for the next older page; with no items
            // it stays 0.
            lastTime = double.Parse(histroyListGameObjects[0].data.time);
        }
        DataPool.GetHistroyRecordMessage(currentUserId, limitCount, lastTime, delegate (List<ReceiveChatMessage> readHirstoryQueue, double _time)
        {
            bool frist = false;
            // Walking the reply backwards while inserting at index 0 leaves the list in reply
            // order; each item is compared with the one inserted just before it, now at index 0,
            // and reply index 0 uses the request's time.
            for (int i = readHirstoryQueue.Count - 1; i >= 0; i--)
            {
                if (i == 0)
                    frist = true;
                else
                    frist = false;

                GameObject obj = CreateItem(readHirstoryQueue[i], 0, frist, _time);
                if (obj != null)
                {
                    obj.transform.SetAsFirstSibling();
                    histroyListGameObjects.Insert(0, obj.GetComponent<MessageItem>());
                }
            }
            readHirstoryQueue.Clear();
            StopCoroutine(_ResetPosion(1f, 1f));
            // Waits one second, moves the view to the top and re-enables history loading.
            StartCoroutine(_ResetPosion(1f, 1f));
            return;
        });
    }

    private void MessageHandle()
    {
        // Compared with the last existing item to set the flag passed to MessageItem.Init.
        GameObject obj = CreateItem(messageQueue[0], histroyListGameObjects.Count - 1);
        if (obj != null)
        {
            histroyListGameObjects.Add(obj.GetComponent<MessageItem>());
            if (!isReadHorstory)
            {
                // Only when history is not being read does a new message pull the view to the
                // bottom, 0.1 seconds later.
                StopCoroutine(_ResetPosion(2f, 1f));
                StartCoroutine(_ResetPosion(0.1f, 0f));
            }
            // Destroys the oldest items so that at most limitCount entries remain.
            ClearRedundantData(limitCount);
            ClearRedundantData(limitCount * 3);
        }
    }

    private GameObject CreateItem(ReceiveChatMessage data, int index, bool isFrist = false, double _time = 0)
    {
        var chatItenGame = UIManager.Instance.LoadGameObject("Perfabs/UI/MessageItem", UIManager.Instance.GetObject<Transform>("ChatHistory", "histroyLayout"));
        if (chatItenGame != null)
        {
            // Reference time: the request's time for a first item, otherwise the item at index; an
            // out-of-range index, such as -1 on an empty list, leaves 0.
            double upTime = 0;
            if (isFrist)
                upTime = _time;
            else if (histroyListGameObjects.Count > index && index >= 0)
                upTime = double.Parse(histroyListGameObjects[index].data.time);
            var time = System.Math.Abs(double.Parse(data.time) - upTime);
            // The flag is true when the gap exceeds 120 seconds (60u * 2u); e.g. times 1000 and
            // 1130 differ by 130, so true. Times go through double.Parse, so a non-numeric time
            // throws.
            chatItenGame.GetComponent<MessageItem>().Init(data, time > 60u * 2u ? true : false);
        }
        return chatItenGame;
    }

    public void Notice(ReceiveChatMessage msg)
    {
        // Messages are only queued here; nothing is shown until _CreateMessage is running after
        // the first history reply.
        messageQueue.Add(msg);
    }

    private void clear()
    {
        for (int i = 0; i < histroyListGameObjects.Count; i++)
        {
            var item = histroyListGameObjects[i];
            if (item != null)
                Destroy(item.gameObject);
        }
        histroyListGameObjects.Clear();
    }

    /// <summary>
    /// Destroys the entries beyond amout, taken from the front; e.g. 13 items with amout 10 removes
    /// indices 0 to 2.
    /// </summary>
    void ClearRedundantData(int amout)
    {
        if (histroyListGameObjects.Count > amout)
        {
            int removeNum = histroyListGameObjects.Count - amout;
            for (int i = 0; i < removeNum; i++)
            {
                var item = histroyListGameObjects[i];
                if (item != null)
                    DestroyImmediate(item.gameObject);
            }
            histroyListGameObjects.RemoveRange(0, removeNum);
        }
    }

    /// <summary>
    /// Both scroll paths end here: after the delay it sets the scroll position and clears
    /// isReadHorstory, and the next Update then hides the loading indicator.
    /// </summary>
    IEnumerator _ResetPosion(float time, float value)
    {
        yield return new WaitForSeconds(time);
        rect.verticalNormalizedPosition = value;
        isReadHorstory = false;
    }
}
