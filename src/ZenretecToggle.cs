using UnityEngine.UI;

/// <summary>
/// The game's toggle; UIManager.BindToggleEvent reports its changes with the toggle's object.
/// </summary>
public class ZenretecToggle : Toggle
{
}
