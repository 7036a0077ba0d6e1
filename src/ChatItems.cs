using SocktProtocol.Chat3D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell of the chat view: the time (when over two minutes passed since the message before), the
/// sender's name, and the message as text, as an emoticon (its phrase) or as a voice message
/// (ChatVoice).
/// </summary>
public class ChatItems : MonoBehaviour
{
    public Text txtTime;
    public Text txtName;
    public Text txtMessage;
    public ChatContentType voice;

    public void RefreshV2(ChatMsg cur, ChatMsg prev)
    {
        double time, prevTime;
        double.TryParse(cur.time, out time);
        bool showTime = prev == null || !double.TryParse(prev.time, out prevTime) || time - prevTime > 120;
        txtTime.gameObject.SetActive(showTime);
        txtTime.text = showTime ? ChatManager.Instance.StampToDateTime(cur.time).ToString("HH:mm") : "";
        txtName.text = UserName(cur.sender);
        bool isVoice = cur.type == ChatMessageType.voice;
        voice.gameObject.SetActive(isVoice);
        txtMessage.gameObject.SetActive(!isVoice);
        if (isVoice)
        {
            voice.Refresh(cur);
        }
        else if (cur.type == ChatMessageType.shortcut)
        {
            ShortcutData data = ShortManager.Instance.GetShortData(int.Parse(cur.message));
            txtMessage.text = data != null ? data.en_txt : cur.message;
        }
        else
        {
            txtMessage.text = cur.message;
        }
    }

    /// <summary>A friend's or a known user's nickname, else the id.</summary>
    public static string UserName(int id)
    {
        CharacterSpace.RoleAttribute user = (CharacterSpace.RoleAttribute)DataPool.GetFriendData(id) ?? DataPool.GetOneInUserPool(id);
        return user != null ? user.nickname : id.ToString();
    }

    public void Clear()
    {
        txtTime.text = txtName.text = txtMessage.text = "";
        voice.Clear();
    }
}
