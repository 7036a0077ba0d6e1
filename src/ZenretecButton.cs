using UnityEngine.UI;

/// <summary>
/// The game's button; UIManager.BindButtonEvent calls a ButtonEvent on its clicks.
/// </summary>
public class ZenretecButton : Button
{
}
