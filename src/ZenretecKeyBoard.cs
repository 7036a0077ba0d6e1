using System;
using System.Collections.Generic;
using CustomUI;
using UnityEngine;

/// <summary>
/// The on-screen keyboard panel. CHROME_BOOK is true when the app runs on a Chromebook, which has
/// a keyboard of its own.
/// </summary>
public class ZenretecKeyBoard : MonoBehaviour
{
    /// <summary>Whether the animation (emote) button shows.</summary>
    public bool animationShown;

    public void ShowOrHideAnimation(bool show)
    {
        animationShown = show;
    }

    public static bool CHROME_BOOK = Application.platform == RuntimePlatform.Android
        && SystemInfo.deviceModel.IndexOf("chromebook", StringComparison.OrdinalIgnoreCase) >= 0;

    /// <summary>The input field that the keyboard types into: the one the user selected last.</summary>
    public static CustomInputField activeInputField;

    public static void OnActiveCustionInputFiled(CustomInputField inputField)
    {
        activeInputField = inputField;
    }

    /// <summary>The objects over which a tap doesn't reach the 3D world, and the virtual keyboard's.</summary>
    public static readonly List<GameObject> forbid3DScreen = new List<GameObject>();
    public static readonly List<GameObject> forbidVirtualKeyboard = new List<GameObject>();

    public static void AddForbid3DScreenEventAnswer(GameObject go)
    {
        forbid3DScreen.Add(go);
    }

    public static void AddForbidVirtualKeyboardEventAnswer(GameObject go, bool value = true)
    {
        forbidVirtualKeyboard.Add(go);
    }

    public static void Remove3DScreenEventAnswer(GameObject go)
    {
        forbid3DScreen.Remove(go);
    }

    public static void RemoveVirtualKeyboardEventAnswer(GameObject go)
    {
        forbidVirtualKeyboard.Remove(go);
    }
}
