/*
 * Keeps a shared list of pop-up objects and can destroy them all at once, then empty the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The pop-ups waiting to be shown, one after another.</summary>
public class PopupManager : Singleton<PopupManager>
{
    public readonly List<GameObject> popupItems = new List<GameObject>();

    public void RemoveAllPopupItem()
    {
        foreach (GameObject item in popupItems)
        {
            // Unity's null check also skips items already destroyed elsewhere.
            if (item != null)
            {
                Object.Destroy(item);
            }
        }
        popupItems.Clear();
    }
}
