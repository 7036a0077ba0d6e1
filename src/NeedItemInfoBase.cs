/*
 * Shows a tip panel while the pointer is over this object and hides it when the pointer leaves or
 * the object is destroyed, passing the pointer's entry position along.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An object that shows a tip panel (showItem) while the pointer is over it, when isOpneTips.
/// </summary>
public class NeedItemInfoBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool isOpneTips = true;

    protected ShowItemInfoBase showItem;

    private Vector2 pointerPosition;

    public void OnPointerEnter(PointerEventData eventData)
    {
        pointerPosition = eventData.position;
        ShowOrHide(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        ShowOrHide(false);
    }

    public virtual void ShowOrHide(bool value)
    {
        // Hiding always goes through, even with isOpneTips off, so a tip opened before the flag
        // was cleared can still close.
        if (showItem != null && (isOpneTips || !value))
        {
            showItem.ShowOrHide(value, pointerPosition);
        }
    }

    protected virtual void OnDestroy()
    {
        if (showItem != null && showItem.isShow)
        {
            showItem.ShowOrHide(false, pointerPosition);
        }
        showItem = null;
    }
}
