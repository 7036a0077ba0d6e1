/*
 * A Dropdown that raises OnShow just before its option list is built and OnHide right after the
 * list is destroyed, so listeners can follow the list's lifecycle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DropDownExtend : Dropdown
{
    public UnityEventExtend OnShow = new UnityEventExtend();
    public UnityEventExtend OnHide = new UnityEventExtend();

    public RectTransform showMark;


    public RectTransform hideMark;

    protected override void OnDestroy()
    {
         // Once the events are null, the guarded Invoke calls do nothing if the list is built or
         // destroyed after this.
         OnHide = OnShow = null;
        hideMark = showMark = null;
        base.OnDestroy();
    }
    protected override GameObject CreateDropdownList(GameObject template)
    {
        if (OnShow != null)
            OnShow.Invoke();
        return base.CreateDropdownList(template);
    }
    protected override void DestroyDropdownList(GameObject dropdownList)
    {
        base.DestroyDropdownList(dropdownList);
        if (OnHide != null)
            OnHide.Invoke();
    }
}
