/*
 * Holds a selected toggle's name with its category data; the finalizer drops the data reference.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuestSystemPlane11
{
    public class SelectToggleData
    {
        public string selectToggleName;
        public QuestCategoryData selectData;
        ~SelectToggleData()
        {
            selectData = null;
        }
    }
}
