/// <summary>The prop menu's state for Prop_Menu_Forbidden: whether it is forbidden, and whether it hides.</summary>
public class PMEventData
{
    public bool forbidden;
    public bool hide;

    public PMEventData(bool forbidden, bool hide)
    {
        this.forbidden = forbidden;
        this.hide = hide;
    }
}
