using UnityEngine;

/// <summary>
/// The minimap item of a chunk's ores. The ores of a chunk share one icon, so the tip names the
/// chunk's ores at the point of the icon that was pressed (the icon's local point).
/// </summary>
public class OreMapItem : MiniMapItem
{
    public string GetInfo(Vector2 localPos)
    {
        return GetInfo();
    }
}
