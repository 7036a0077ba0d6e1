/// <summary>
/// The game's button that also reports presses and releases (bound through AddMouseEvent).
/// </summary>
public class ZenretecButtonPlus : ZenretecButton
{
}
