using System;
using UnityEngine;

/// <summary>
/// A paged list: its child rows show one page of the caller's rows at a time, each filled by the
/// caller; the page buttons move a page up or down and the caller hears the page and page count.
/// </summary>
public class UIRollListPage : MonoBehaviour
{
    private int rowCount;
    private int page;
    private Action<Transform, int> fillRow;
    private Action<int, int> pageChanged;

    /// <summary>Shows the first page of rows (or the page it was on when resetPage is false).</summary>
    public void InitListPage(int rows, Action<Transform, int> fill, Action<int, int> onPage, bool resetPage = true)
    {
        rowCount = rows;
        fillRow = fill;
        pageChanged = onPage;
        if (resetPage)
        {
            page = 0;
        }
        ShowPage();
    }

    public void OnPageUp(GameObject go)
    {
        if (page > 0)
        {
            page--;
            ShowPage();
        }
    }

    public void OnPageDown(GameObject go)
    {
        if (page < PageCount() - 1)
        {
            page++;
            ShowPage();
        }
    }

    private int PageCount()
    {
        int size = Mathf.Max(1, transform.childCount);
        return Mathf.Max(1, (rowCount + size - 1) / size);
    }

    private void ShowPage()
    {
        page = Mathf.Min(page, PageCount() - 1);
        for (int i = 0; i < transform.childCount; i++)
        {
            fillRow(transform.GetChild(i), page * transform.childCount + i);
        }
        if (pageChanged != null)
        {
            pageChanged(page + 1, PageCount());
        }
    }
}
