using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button without a visible graphic, a clickable area; UIManager.BindTransParentButtonEvent
/// calls a ButtonEvent on its clicks.
/// </summary>
public class TransparentButton : Button
{
    public delegate void ButtonEvent(GameObject obj);
}
