/*
 * Lays out one chat history row. The public Init(data, isShowTime) registers the three content
 * views on its first call, places an optional time header and picks the row's side. It then shows
 * the one view matching the message type, sets up the avatar through Messagehead and sizes the row
 * through CheckHight. Row height ends up in the LayoutElement's preferred height and is floored at
 * checkHight, which Init resets to 130 on each call. Text rows are sized later, when MessageString
 * reports its measured height through a callback.
 */
using UnityEngine;
using UnityEngine.UI;
using SocktProtocol.Chat3D;
using System.Collections.Generic;

public class MessageItem : MonoBehaviour
{
    public Messagehead head;
    public Text histroyTime;
    public MessageShortcut shortcut;
    public MessageString str;
    public MessageVoice voice;
    public LayoutElement element;
    public RectTransform content;
    public ReceiveChatMessage data;

    public HorizontalDirection direction = HorizontalDirection.Left;
    public float defloutHight = 250;
    private static float defloutContentHight = 130;
    private float defloutTimeHight = 50;
    /// <summary>
    /// Maps each message type to its view and is filled once by the private Init, so a type other
    /// than shortcut, normal or voice makes the lookup in Init(data, ...) throw
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<ChatMessageType, GameObject> contentDic = new Dictionary<ChatMessageType, GameObject>();

    private bool isInitComplete;
    /// <summary>
    /// Content's original y, captured on the first Init so a reused row that had its header hidden
    /// (y set to 0) can put it back when a time header is shown again.
    /// </summary>
    private float contentY;

    /// <summary>
    /// Minimum row height when the time header is shown.
    /// </summary>
    private int current = 170;

    private float checkHight;
    private void OnDestroy()
    {
        str = null;
        data = null;
        head = null;
        voice = null;
        element = null;
        content = null;
        shortcut = null;
        histroyTime = null;
        if( contentDic!=null)
        contentDic.Clear();
    }
    /// <summary>
    /// The body runs only once, because a second pass would Add the same dictionary keys again and
    /// throw ArgumentException.
    /// </summary>
    private void Init()
    {
        if (!isInitComplete)
        {
            contentDic.Add(ChatMessageType.shortcut, shortcut.gameObject);
            contentDic.Add(ChatMessageType.normal, str.gameObject);
            contentDic.Add(ChatMessageType.voice, voice.gameObject);
            contentY = content.anchoredPosition.y;

            shortcut.gameObject.SetActive(false);
            str.gameObject.SetActive(false);
            voice.gameObject.SetActive(false);
            histroyTime.text="";
        }
        isInitComplete = true;
    }

    public void Init(ReceiveChatMessage data,bool isShowTime)
    {
        this.data = data;
        Init();
        base.gameObject.SetActive(true);
        data.message = data.message.Trim();
        string time = ChatManager.Instance.StampToDateTime(data.time).ToString();
        if (isShowTime)
        {
            histroyTime.text = LanguageManager.Instance.GetLanguageValue(PanelEnum.ChatHistory, "2") + time;
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, contentY);
            checkHight =defloutContentHight;
        }
        else
        {
            histroyTime.text = "";
            content.anchoredPosition = new Vector2(content.anchoredPosition.x, 0);
            checkHight = defloutContentHight;
        }
        // Messages sent by the logged-in user are placed on the right.
        if (data.sender_id==UserManager.current.ID)
        {
            direction = HorizontalDirection.Right;

        }
        else
        {
            direction = HorizontalDirection.Left;
        }
        foreach (GameObject view in contentDic.Values)
            view.SetActive(false);
        contentDic[data.type].SetActive(true);
        // Any sender type other than Palyer is drawn with the system avatar frame.
        head.Init(direction, data.sender_id,data.senderType== MessageSenderType.Palyer?false: true);
        if (data!=null)
        switch (data.type)
        {
            case ChatMessageType.shortcut:
                    // Shortcut messages carry the shortcut id as text, and int.Parse throws if it
                    // is not a whole number.
                    ShortcutData shortcutdata= ShortManager.Instance.GetShortData(int.Parse(data.message));
                    shortcut.Init(direction, shortcutdata);
                    if (isShowTime)
                    {
                        CheckHight(current);
                    }
                    else
                    {
                        CheckHight(checkHight);
                    }
                    break;

                case ChatMessageType.normal:
                    str.Init(direction, data.senderType, data.message, (float hight) =>
                    {
                            if (isShowTime)
                            {

                                // With a time header, the 50-unit header height is added and the
                                // result is floored at 170. For example, a reported 100 gives 150,
                                // which is raised to 170, while 200 gives 250.
                                if (hight + defloutTimeHight < current) 
                                    CheckHight(current);
                                else
                                    CheckHight(hight + defloutTimeHight);
                            }
                            else
                            {
                                // Without a header the floor is 130. A reported 60 gives 130 and
                                // 200 gives 200, and CheckHight's own floor keeps values in
                                // between at 130 or more.
                                if (hight + defloutTimeHight < defloutContentHight)
                                    CheckHight(defloutContentHight);
                                else
                                    CheckHight(hight);
                            }
                        }
                        );
                 
                    break;

                case ChatMessageType.voice:
                    voice.Init(direction,data.message , data.client_id);
                    if (!isShowTime)
                    {
                        CheckHight(checkHight);
                    }
                    break;
            
        }

    }

    /// <summary>
    /// Writes max(hight, checkHight) into element.preferredHeight, so 100 with checkHight at 130
    /// sets 130. It returns the argument unchanged, not the height that was applied.
    /// </summary>
    private float CheckHight(float hight)
    {

        float realHight = hight;
        if (checkHight >= hight)
        {
            realHight = checkHight;
        }
        element.preferredHeight = realHight;
        return hight;
    }
}
