/*
 * Renders one received chat line: it builds a colored rich-text header of time, sender, source
 * tag, optional target nickname and message, and shows either plain text, an emoticon image or a
 * voice button depending on the message type. Init decides whether the target's nickname must
 * first be looked up, possibly asynchronously, before SetBaseInfo fills the text. SetBaseInfo
 * measures the built text with CharacterPixel and either pins a fixed width or sets canLayout so
 * that Update keeps resizing the layout to the text each frame. The two buttons reuse iconId and
 * id_client stored during setup, and font-size events from the dispatcher resize the header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Avatar3D;
using CString;
using CharacterSpace;
using SocktProtocol.Chat3D;
using SocktProtocol;

public class ChatMessageItem : MonoBehaviour
{
    public Text head_Text;
    public GameObject shortcut;
    public GameObject voice;
    public List<GameObject> chatList;
    public LayoutElement strTxtLayout;

    int iconId;
    string id_client;//client id

    public float HEADWIDTH = 460;
    public float MAMHEADWIDTH = 490;
    string mingzi = ""; // 昵称
    /// <summary>
    /// When true, Update sizes strTxtLayout from the text's preferred width every frame; when
    /// false, SetBaseInfo has already fixed the width.
    /// </summary>
    bool canLayout = false;
	RoleAttribute zenretecRattribute;

    public void Awake()
	{
		// Registered with this as owner so OnDestroy can remove every listener of this item in one
		// call.
		EventDispatcher.Instance.AddEventListener(CommonEventType.CHANGE_FONT_SIZE, this, OnChangeFontSize);

        shortcut.GetComponent<Button>().onClick.AddListener(() => { shortcutBtn(shortcut); });
        voice.GetComponent<Button>().onClick.AddListener(() => { PlayVoiceBtn(voice); });
    }

	/// <summary>
	/// 改变字体大小
	/// </summary>
	/// <param name="info"></param>
	void OnChangeFontSize(FenreLin.Event.EventMessage info)
	{
	    if (head_Text != null)
	    {
            // The event payload is expected to be a boxed int font size; any other type makes this
            // cast throw.
            int a = (int)info.Data;
	        head_Text.fontSize = a;
	    }
    }

    /// <summary>
    /// Waits until the end of the current frame and then runs the same SetBaseInfo as Init.
    /// </summary>
    IEnumerator SetTeamMsgInfo(string name, ReceiveChatMessage content, string time, bool isTeam = false, bool isPlaySound = true)
    {
        yield return new WaitForEndOfFrame();
        SetBaseInfo(name, content, time, isTeam, isPlaySound);
    }
    public void Init(string name, ReceiveChatMessage content, string time, bool isTeam = false, bool isPlaySound = true, Dictionary<string,byte[]> audioClip = null)
    {
        // Stored for PlayVoiceBtn, which asks ChatManager for the voice by this client id.
        id_client = content.client_id;
        if (!isTeam)
        {
            // A non-zero target on a non-team message is a private message, so the target's
            // nickname must be known before the header is built.
            if (content.target != 0)
            {
                if (CharacterManager.main.GetZenretecPlayer(content.target) != null && CharacterManager.main.GetZenretecPlayer(content.target).Attribute!=null)
                {
                    // The cached player's attribute is used directly so the header is built in the
                    // same call.
                    zenretecRattribute = CharacterManager.main.GetZenretecPlayer(content.target).Attribute;
					mingzi =zenretecRattribute.nickname;
                    SetBaseInfo(name, content, time, isTeam, isPlaySound);
                }
                else
                {
                    UnityEngine.Debug.LogError("isTeam" + isTeam.ToString() + "  content:" + content.message + " ----target:" + content.target);
                    // Fallback fetch: SetBaseInfo runs only inside the callback and only for a
                    // non-null attribute, so a failed lookup leaves this item without header text.
                    BuildAvatar.Instance.GetUserAttribute(content.target, (RoleAttribute rattribute) => {
                        if(rattribute != null)
                        {
                            zenretecRattribute = rattribute;
                            mingzi =zenretecRattribute.nickname;
                            SetBaseInfo(name, content, time, isTeam, isPlaySound);
                        }
                    });
                }                
            }
            else
            {
                SetBaseInfo(name, content, time, isTeam, isPlaySound);
            }
        }
        else
        {
            SetBaseInfo(name, content, time, isTeam, isPlaySound);
        }
    }

    void SetBaseInfo(string name, ReceiveChatMessage content, string time, bool isTeam = false, bool isPlaySound = true,Dictionary<string,byte[]> audioClip = null)
    {
        string baseFonitxtColor = "#00ffa1";
        string mingziColor = "#FF9C42";
        string left_right_color = "";
        string showMesageSource = "";
        // Only private non-team messages get the " Says to " joiner placed before the target
        // nickname in mingzi.
        if (content.target != 0 && !isTeam)
        {
            left_right_color = " Says to ";
        }
        else
        {
            left_right_color = "";
        }
        if (content.messageSourceType == MessageSource.ZenretecConnect)
        {
            showMesageSource = "(from ZenretecConnect)";
        }
        else
        {
            showMesageSource = "";
        }
        // Every user-supplied part (sender name, nickname, message) goes through EscapeRichText so
        // it cannot inject color or other tags into this markup.
        head_Text.text = "<color=#00e2fd>"+time.ToString()+"</color> <color=" + baseFonitxtColor + ">"+EscapeRichText(name)+"</color><color="+mingziColor+">" + showMesageSource + "</color><color= #00e2fd>" + left_right_color + "</color><color=" + baseFonitxtColor + ">" + EscapeRichText(mingzi) + "</color><color=#00e2fd>:</color>";

        switch (content.type)
        {
            case ChatMessageType.normal:
                if (shortcut.activeSelf)
                {
                    shortcut.SetActive(false);
                }
                if (voice.activeSelf)
                {
                    voice.SetActive(false);
                }
                head_Text.text = head_Text.text + "<color=#ffffff>" + EscapeRichText(content.message) + "</color>";

				// The measured string includes the color tags, not only the visible text; above
				// 2064 pixels of advance the width is fixed at MAMHEADWIDTH instead of following
				// the text each frame.
				if(CharacterPixel(head_Text.font, head_Text.fontSize,head_Text.text) > (2064))
				{
					canLayout = false;
					this.strTxtLayout.preferredWidth = MAMHEADWIDTH;
				}else{
					canLayout = true;
				}

                if (isPlaySound)
                    PlaySound.Play2DSound(SoundURLConfig.Instance.NORMAL);
                break;
            case ChatMessageType.shortcut:
                // Unlike the normal case, the message is not appended here, so only the header is
                // measured.
                if (CharacterPixel(head_Text.font, head_Text.fontSize,head_Text.text) > (2064))
                {
                    canLayout = false;
                    this.strTxtLayout.preferredWidth = HEADWIDTH;
                }
                else
                {
                    canLayout = true;
                }
                shortcut.SetActive(true);
                if (voice.activeSelf)
                {
                    voice.SetActive(false);
                }
                string text_icon = "EmoticonsIcon/icons";
                // The message carries a zero-based emoticon index; adding 1 and zero-padding to
                // four digits builds the sprite path, e.g. message "41" gives iconId 42 and
                // "EmoticonsIcon/icons0042".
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
                if (isPlaySound)
                    PlaySound.Play2DSound(SoundURLConfig.Instance.SHORTCUT);
                break;
            case ChatMessageType.voice:
                if (CharacterPixel(head_Text.font, head_Text.fontSize, head_Text.text) > (2064))
                {
                    canLayout = false;
                    this.strTxtLayout.preferredWidth = HEADWIDTH;
                }
                else
                {
                    canLayout = true;
                }
                if (shortcut.activeSelf)
                {
                    shortcut.SetActive(false);
                }
                voice.SetActive(true);
                if (isPlaySound)
                    PlaySound.Play2DSound(SoundURLConfig.Instance.VOICE);
                break;
            default:
                break;
        }
    }

    private static string EscapeRichText(string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;
        return value.Replace("<", "<\u200B");
    }

	/// <summary>
	/// Sums the horizontal advance of every character at the given size; glyphs are requested into
	/// the font texture first so GetCharacterInfo can return their metrics.
	/// </summary>
	float CharacterPixel(Font myFont, int fontSize, string stringContent, FontStyle myFontStyle = FontStyle.Normal)
	{
		myFont.RequestCharactersInTexture(stringContent, fontSize, myFontStyle);
		CharacterInfo carrItem;
		float totalLength = 0;
		//获得每个字符的信息
		for (int i = 0; i < stringContent.Length; i++) {
			myFont.GetCharacterInfo (stringContent [i], out carrItem, fontSize);
			totalLength = totalLength + carrItem.advance;
		}
		return totalLength;
	}

    public void shortcutBtn(GameObject go)
    {
        // Subtracts the 1 added in SetBaseInfo to get back the zero-based emoticon index.
        ShortcutManager.ShowEmtotion(iconId -1);
    }
    public void PlayVoiceBtn(GameObject go)
    {
        ChatManager.Instance.GetVoice(id_client);
    }

    public void OnDestroy()
    {
        EventDispatcher.Instance.RemoveAllEventListener(this);

		// Fields are cleared after the listeners are removed, so a late font-size event cannot
		// reach a cleared head_Text.
		head_Text = null;
		strTxtLayout = null;
		zenretecRattribute = null;
		voice=shortcut=null;
		if (chatList != null) {
			chatList.Clear ();
		}

    }

    public void Update()
    {
        if(canLayout)
        {
            // Caps the width at HEADWIDTH, e.g. a preferred width of 300 gives 300 and 600 gives
            // 460 with the default setting.
            if(head_Text.preferredWidth > HEADWIDTH)
            {
                this.strTxtLayout.preferredWidth = HEADWIDTH;
            }else
            {
                this.strTxtLayout.preferredWidth = head_Text.preferredWidth;
            }
        }
    }
}
