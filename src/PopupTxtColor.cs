/// <summary>
/// Text colours of a popup tip.
/// </summary>
public enum PopupTxtColor
{
    white
}
