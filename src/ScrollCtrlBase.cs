using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The base of a loop list's controller: the items (list) behind the list's cells (srollrect),
/// added at the end or the start, and the list moved to its end.
/// </summary>
public class ScrollCtrlBase<T> : MonoBehaviour
{
    protected List<T> list = new List<T>();
    public LoopVerticalScrollRect srollrect;

    /// <summary>Scrolls to the end at the given speed; nothing is drawn, so it is there at once.</summary>
    public void MoveEnd(int speed)
    {
        srollrect.velocity = Vector2.zero;
        srollrect.verticalNormalizedPosition = 0f;
    }

    public void MoveEnd(List<T> add, int speed)
    {
        Add(add);
        MoveEnd(speed);
    }

    public void GotoEnd()
    {
        srollrect.totalCount = list.Count;
        srollrect.RefillCellsFromEnd();
    }

    public void GotoEnd(List<T> add)
    {
        list.AddRange(add);
        GotoEnd();
    }

    public void Add(List<T> add)
    {
        list.AddRange(add);
        srollrect.totalCount = list.Count;
        srollrect.RefillCells();
    }

    public void InsertFirst(List<T> add)
    {
        list.InsertRange(0, add);
        srollrect.totalCount = list.Count;
        srollrect.RefillCells();
    }
}
