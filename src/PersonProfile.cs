/// <summary>The profile panel of a user (PanelEnum.PersonProfile): the user it shows.</summary>
public class PersonProfile : Window
{
    public int userId;

    public void Open(int id)
    {
        userId = id;
        base.Open();
    }

    protected override void OnCloseComplete()
    {
        Friend3DManager.Instance.profile = null;
        UIManager.Instance.DestroyPlane(PanelEnum.PersonProfile, false);
    }
}
