using FenreLin.UI;
using UnityEngine;

/// <summary>
/// UIManager calls by plane and child name, in the form the Lua side uses.
/// </summary>
public static class UIManagerLuaEx
{
    /// <summary>A child of a loaded plane, found by name; null when either is missing.</summary>
    public static GameObject GetGameObject(UIManager uiManager, string planeName, string childName)
    {
        return uiManager == null ? null : uiManager.GetGameObject(planeName, childName);
    }

    public static void SetActive(UIManager uiManager, string planeName, string childName, bool active)
    {
        GameObject go = GetGameObject(uiManager, planeName, childName);
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    /// <summary>Calls the function with the child when the user clicks it.</summary>
    public static void AddMEvt(UIManager uiManager, string planeName, string childName, object listener, UIEventType type, ButtonEvent function)
    {
        GetGameObject(uiManager, planeName, childName).AddMouseEvent(listener, type, function);
    }
}
