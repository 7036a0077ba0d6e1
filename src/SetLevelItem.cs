using UnityEngine;
using UnityEngine.UI;

/// <summary>A level's badge: its icon and "LV n".</summary>
public class SetLevelItem : MonoBehaviour
{
    public Image icon;
    public Text level;

    public void InitItem(int lv)
    {
        EduManager.Instance.CreateLevelIconAndText(lv, level, icon);
    }
}
