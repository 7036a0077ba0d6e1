/// <summary>The icon of an item on the minimap (UI/Maps/MiniMap/ItemIcons/&lt;name&gt;).</summary>
public enum MMIconEnum
{
    Others,
    Village,
    City,
    OreLow
}
