/// <summary>
/// Background colours of a popup tip.
/// </summary>
public enum PopupBgColor
{
    black
}
