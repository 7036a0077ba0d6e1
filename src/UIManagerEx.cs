/*
 * Lets callers holding a PanelEnum value reach the same child lookups as UIManagerLuaEx. Each
 * method turns the enum into its member name with ToString and hands that on as the plane name, so
 * the lookup receives the member's name.
 */
using System;
using FenreLin.UI;
using UnityEngine;

/// <summary>
/// UIManager calls by a PanelEnum plane and a child name; they act as UIManagerLuaEx's.
/// </summary>
public static class UIManagerEx
{
    public static GameObject GetGameObject(UIManager uiManager, PanelEnum panel, string childName)
    {
        return UIManagerLuaEx.GetGameObject(uiManager, panel.ToString(), childName);
    }

    public static RectTransform GetRectTransform(UIManager uiManager, PanelEnum panel, string childName)
    {
        // The one method that hands the enum itself to UIManager, instead of passing its name
        // through UIManagerLuaEx.
        return uiManager.GetObject<RectTransform>(panel, childName);
    }

    public static void SetActive(UIManager uiManager, PanelEnum panel, string childName, bool active)
    {
        UIManagerLuaEx.SetActive(uiManager, panel.ToString(), childName, active);
    }

    public static void Txt(UIManager uiManager, PanelEnum panel, string childName, string txt)
    {
        UIManagerLuaEx.Txt(uiManager, panel.ToString(), childName, txt);
    }

    public static void SetImage(UIManager uiManager, PanelEnum panel, string childName, Sprite sp)
    {
        UIManagerLuaEx.SetImage(uiManager, panel.ToString(), childName, sp);
    }

    /// <summary>
    /// The listener and type become part of the binding key in UIManagerLuaEx, so binding again
    /// with the same listener, child and type replaces the earlier function.
    /// </summary>
    public static void AddMEvt(UIManager uiManager, PanelEnum panel, string childName, object listener, UIEventType type, ButtonEvent function)
    {
        UIManagerLuaEx.AddMEvt(uiManager, panel.ToString(), childName, listener, type, function);
    }

    public static void AddTogEvt(UIManager uiManager, PanelEnum panel, string childName, Action<bool, GameObject> action)
    {
        UIManagerLuaEx.AddTogEvt(uiManager, panel.ToString(), childName, action);
    }
}
