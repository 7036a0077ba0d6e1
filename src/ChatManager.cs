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
}
