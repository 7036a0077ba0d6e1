// Stand-in for the Unity UI Extensions package's LoopVerticalScrollRect (a scroll list that keeps a
// cell for each item in view and hands each cell to UpdateCell to fill). Nothing is drawn, so every
// item is in view: a refill makes one cell per item (copies of cellTemplate, beside it) and calls
// UpdateCell(cell, index) for each.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class LoopVerticalScrollRect : ScrollRect
    {
        /// <summary>The cell that the cells are copies of (an inactive child of the list's content).</summary>
        public GameObject cellTemplate;
        public int totalCount;
        public Action<Transform, int> UpdateCell;
        /// <summary>The first item in view and the one after the last.</summary>
        public int itemTypeStart;
        public int itemTypeEnd;

        readonly List<Transform> cells = new List<Transform>();

        public IList<Transform> Cells
        {
            get { return cells; }
        }

        public void RefillCells()
        {
            Fill();
            verticalNormalizedPosition = 1f;
        }

        public void RefillCellsFromEnd()
        {
            Fill();
            verticalNormalizedPosition = 0f;
        }

        void Fill()
        {
            while (cells.Count < totalCount)
            {
                GameObject cell = Instantiate(cellTemplate, cellTemplate.transform.parent);
                cell.SetActive(true);
                cells.Add(cell.transform);
            }
            while (cells.Count > totalCount)
            {
                Destroy(cells[cells.Count - 1].gameObject);
                cells.RemoveAt(cells.Count - 1);
            }
            itemTypeStart = 0;
            itemTypeEnd = totalCount;
            for (int i = 0; i < cells.Count; i++)
            {
                if (UpdateCell != null)
                {
                    UpdateCell(cells[i], i);
                }
            }
        }
    }
}
