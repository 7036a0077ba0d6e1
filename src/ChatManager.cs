using FenreLin.Language;
using UnityEngine;

/// <summary>
/// The chat: it writes the game's system messages to the chat's log.
/// </summary>
public class ChatManager : SingletonBehaviour<ChatManager>
{
    /// <summary>A system line about an item the player got: the text, with the amount.</summary>
    public void SystemMessage(int type, int itemId, string text, int amount)
    {
        Debug.Log("[ChatManager.SystemMessage] " + type + ": " + text + " " + itemId + " x" + amount);
    }

    /// <summary>A system line about a user, from its template's text with the user's id.</summary>
    public void SystemMessage(ChatTemplete template, int userId, bool showTip)
    {
        SystemMessage(0, string.Format(LanguangeEx.Lang(this, template.ToString()), userId), showTip);
    }

    /// <summary>A system line; with showTip it shows as a tip too.</summary>
    public void SystemMessage(int type, string text, bool showTip)
    {
        Debug.Log("[ChatManager.SystemMessage] " + type + ": " + text);
        if (showTip)
        {
            PopupEx.ShowTips(this, text);
        }
    }
}
