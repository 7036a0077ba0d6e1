using UnityEngine;

/// <summary>
/// A battle royale marker on the minimap (a vehicle's): it follows its target with its icon and
/// shows only while it is switched on.
/// </summary>
public class BRMiniMapItem : MiniMapItem
{
    public bool IsShown { get; private set; }

    /// <summary>Makes the marker of target with the icon, shown or hidden.</summary>
    public void CreateBRCommonItem(Transform target, Sprite icon, bool show)
    {
        Target = target;
        if (icon != null)
        {
            NormalIcon = icon.texture;
        }
        SetBRCommonItemState(show);
    }

    public void SetBRCommonItemState(bool show)
    {
        IsShown = show;
        if (show)
        {
            ShowItem();
        }
        else
        {
            HideItem();
        }
    }
}
