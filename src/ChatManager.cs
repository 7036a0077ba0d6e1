using System;
using FenreLin.Language;
using UnityEngine;

/// <summary>
/// The chat: it writes the game's system messages to the chat's log, and plays the voice messages
/// downloaded under voice/ of the resources (named by their client_id).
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

    /// <summary>The voice message's file under the resources' folder.</summary>
    public static string VoicePath(string clientId)
    {
        return "voice/" + clientId + ".mp3";
    }

    /// <summary>True when the voice message is downloaded.</summary>
    public bool CheckAudio(string clientId)
    {
        return ResourceManager.FindFile(ResourceManager.GetResourceWritePath() + VoicePath(clientId));
    }

    /// <summary>Plays the voice message, when it is downloaded.</summary>
    public void GetVoice(string clientId)
    {
        if (CheckAudio(clientId))
        {
            PlaySound.Play2DSound(ResourceManager.ReadAudioClip(VoicePath(clientId)), clientId);
        }
    }

    /// <summary>The local time of a unix time stamp given as text.</summary>
    public DateTime StampToDateTime(string time)
    {
        return TimeTool.UnixTimeStampToDateTime(time);
    }
}
