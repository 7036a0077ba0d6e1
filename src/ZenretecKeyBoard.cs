using System;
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
}
