/// <summary>
/// The canvases that planes are loaded on.
/// </summary>
public enum LayerEnum
{
    CentreLayer,
    InitCanvas
}
