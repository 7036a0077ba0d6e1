/// <summary>How UICommonTool swaps a picture per language.</summary>
public enum ImageType
{
    Sprite,
    GameObject,
    PathStr
}
