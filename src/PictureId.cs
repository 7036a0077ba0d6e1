/// <summary>
/// The id a drawn picture is kept under in PictureDrawManager (for a head picture,
/// RoleAttribute.GetHeadIconId()).
/// </summary>
public class PictureId
{
    public string id;

    public PictureId(string id)
    {
        this.id = id;
    }
}
