/*
 * Renders one city-channel chat line with a date and time stamp, sender and either plain text, an
 * emoticon image or a voice button chosen by message type. Init keeps the message and passes it to
 * SetBaseInfo, which builds the escaped rich-text header, measures it with CharacterPixel and
 * either fixes the layout width or lets Update track the text width each frame. For voice messages
 * the audio is fetched on first click from a URL carried inside the message text and kept per item
 * in audioClipDic, keyed by client id, before ChatManager is asked to play it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Avatar3D;
using CString;
using SocktProtocol.Chat3D;
using SocktProtocol;

public class CityChatMessageItem : MonoBehaviour
{
    /// <summary>
    /// Kept so a later voice-button click can read the URL from the message.
    /// </summary>
    private SocktProtocol.Chat3D.ReceiveCityChatMessage content;

    public Text head_Text;
    public GameObject shortcut;
    public GameObject voice;
    public List<GameObject> chatList;
    public LayoutElement strTxtLayout;

    /// <summary>
    /// Per-item store of downloaded voice bytes; PlayVoiceBtn checks it to decide whether a
    /// download is needed.
    /// </summary>
    Dictionary<string, byte[]> audioClipDic = new Dictionary<string, byte[]>();

    int iconId;
    string id_client;//client id
    string mingzi = "";//昵称
    bool canLayout;

    void OnDestroy()
    {
        content = null;
        head_Text = null;
        strTxtLayout = null;
        voice=shortcut=null;
        if (chatList != null) {
            chatList.Clear ();
        }
        if (audioClipDic != null) {
            audioClipDic.Clear ();
        }
    }

    /// <summary>
    /// Upper bound Update applies to the layout width; set to 460 in Awake.
    /// </summary>
    float widthValue;

    public void Awake()
    {
        // Both buttons start hidden; SetBaseInfo shows at most one of them according to the
        // message type.
        shortcut.SetActive(false);
        voice.SetActive(false);
        shortcut.GetComponent<Button>().onClick.AddListener(() => { shortcutBtn(shortcut); });
        voice.GetComponent<Button>().onClick.AddListener(() => { PlayVoiceBtn(voice); });
        widthValue = 460;

    }
    public void Init(string name, SocktProtocol.Chat3D.ReceiveCityChatMessage content, string time, bool isPlaySound = true,Dictionary<string,byte[]> audioClip = null)
    {
        this.content = content;
        id_client = content.client_id;
        // Only AD messages pass the caller's isPlaySound through; every other identity type is
        // shown silently.
        if (content.msgIdentityType == MessgeIdentityType.AD)
        {
            SetBaseInfo(name, content, time, isPlaySound);
        }
        else
        {
            SetBaseInfo(name, content, time, false);
        }
    }

    void SetBaseInfo(string name, SocktProtocol.Chat3D.ReceiveCityChatMessage content, string time, bool isPlaySound = true, Dictionary<string,byte[]> audioClip = null)
    {
        // The time argument is a stamp string converted twice, once for the clock part (HH:mm) and
        // once for the date (yyyy.MM.dd).
        var minute = ChatManager.Instance.StampToDateTime(time).ToString("HH:mm");
        var year = ChatManager.Instance.StampToDateTime(time).ToString("yyyy.MM.dd");

        string baseFonitxtColor = "#00ffa1";
        string mingziColor = "#FF9C42";
        string left_right_color = "";
        head_Text.text = "<b><color=" + mingziColor + ">" + year + "</color> <color=#00e2fd>"+minute.ToString()+"</color></b> <color=" + baseFonitxtColor + ">" + EscapeRichText(name) + "</color><color=#00e2fd>" + left_right_color + "</color><color=" + baseFonitxtColor + ">" + EscapeRichText(mingzi) + "</color><color=#00e2fd>:</color>";
        switch (content.type)
        {
            case ChatMessageType.normal:
                shortcut.SetActive(false);
                voice.SetActive(false);
                // The header is rebuilt with ": " and the escaped message appended; the width is
                // then fixed at 490 and canLayout is not changed, so Update only resizes this item
                // if an earlier call set it.
                head_Text.text = "<b><color=" + mingziColor + ">" + year + "</color> <color=#00e2fd>" + minute.ToString() + "</color></b> <color=" + baseFonitxtColor + ">" + EscapeRichText(name) + "</color><color=#00e2fd>" + left_right_color + "</color><color=" + baseFonitxtColor + ">" + EscapeRichText(mingzi) + "</color><color=#00e2fd>: </color><color=#ffffff>"+EscapeRichText(content.message) + "</color>";
                strTxtLayout.preferredWidth = 490;
                if (isPlaySound) PlaySound.Play2DSound(SoundURLConfig.Instance.NORMAL);
                break;
            case ChatMessageType.shortcut:
                // The measured string includes the markup; above 2064 pixels of advance the width
                // is pinned at 460, otherwise Update follows the text width.
                if (CharacterPixel(head_Text.font, head_Text.fontSize,head_Text.text) > (2064))
                {
                    canLayout = false;
                    this.strTxtLayout.preferredWidth = 460;
                }
                else
                {
                    canLayout = true;
                }
                shortcut.SetActive(true);
                voice.SetActive(false);
                string text_icon = "EmoticonsIcon/icons";
                // Same zero-based index scheme as the other chat item: message "4" gives iconId 5
                // and the path "EmoticonsIcon/icons0005".
                iconId = int.Parse(content.message) +1;
                if (iconId < 10)
                {
                    text_icon = text_icon + "000" + iconId;
                }
                else if (iconId < 100)
                {
                    text_icon = text_icon + "00" + iconId;
                }
                else if (iconId < 1000)
                {
                    text_icon = text_icon + "0" + iconId;
                }
                else if (iconId < 10000)
                {
                    text_icon += iconId;
                }
                shortcut.GetComponent<Image>().sprite = UIManager.Instance.GetIcon(text_icon);
                if (isPlaySound) PlaySound.Play2DSound(SoundURLConfig.Instance.SHORTCUT);
                break;
            case ChatMessageType.voice:
                if (CharacterPixel(head_Text.font, head_Text.fontSize,head_Text.text) > (2064))
                {
                    canLayout = false;
                    this.strTxtLayout.preferredWidth = 460;
                }
                else
                {
                    canLayout = true;
                }
                shortcut.SetActive(false);
                voice.SetActive(true);
                if (isPlaySound) PlaySound.Play2DSound(SoundURLConfig.Instance.VOICE);
                break;
            default:
                break;
        }
    }

    public void shortcutBtn(GameObject go)
    {
        // Converts back to the zero-based index that came in the message.
        ShortcutManager.ShowEmtotion(iconId -1);
    }

    public void PlayVoiceBtn(GameObject go)
    {
        // Audio already downloaded for this client id plays at once; otherwise the download
        // coroutine fetches it and then requests playback.
        if (audioClipDic.ContainsKey(id_client))
        {
            ChatManager.Instance.GetVoice(id_client);
        }else{
            StartCoroutine(CityDownVoice(content));
        }
    }

    IEnumerator CityDownVoice(SocktProtocol.Chat3D.ReceiveCityChatMessage msg)
    {
        if(msg.message.Contains("^"))
        {
            string[] url_sprit = msg.message.Split(new char[] { '^' }, StringSplitOptions.RemoveEmptyEntries);
            WWW www = new WWW(url_sprit[1]);
            yield return www;
            // Playback is requested only after a download without error; on failure nothing is
            // cached, so the next click tries again.
            if (www.error == null)
            {
                Addaudio(msg.client_id, www.bytes);
                ChatManager.Instance.GetVoice(id_client);
            }
        }else
        {
            yield return null;
        }
    }

    void Addaudio(string clientId,byte[] data)
    {
        // Replaces existing bytes for the same client id instead of adding a duplicate key, which
        // Dictionary.Add would reject.
        if (audioClipDic.ContainsKey(clientId))
        {
            audioClipDic[clientId] = data;
        }
        else
        {
            audioClipDic.Add(clientId, data);
        }
    }

    private static string EscapeRichText(string value)
    {
        // A zero-width space after each '<' keeps user text from opening rich-text tags; null and
        // empty input pass through.
        if (string.IsNullOrEmpty(value))
            return value;
        return value.Replace("<", "<\u200B");
    }

    /// <summary>
    /// Total advance of all characters at this size; glyphs are requested into the font texture
    /// first so their metrics are available.
    /// </summary>
    float CharacterPixel(Font myFont, int fontSize, string stringContent, FontStyle myFontStyle = FontStyle.Normal)
    {
        myFont.RequestCharactersInTexture(stringContent, fontSize, myFontStyle);
        CharacterInfo carrItem;
        float totalLength = 0;
        //获得每个字符的信息
        for (int i = 0; i < stringContent.Length; i++)
        {
            myFont.GetCharacterInfo(stringContent[i], out carrItem, fontSize);
            totalLength = totalLength + carrItem.advance;
        }
        return totalLength;
    }
        

	public void Update()
	{
        if(canLayout)
        {
            // Layout width follows the text up to widthValue, e.g. preferred 300 stays 300 and 700
            // becomes 460.
            if (head_Text.preferredWidth > widthValue)
            {
                this.strTxtLayout.preferredWidth = widthValue;
            }
            else
            {
                this.strTxtLayout.preferredWidth = head_Text.preferredWidth;
            }
        }
	}
}
