using UnityEngine;
namespace FenreLin.UI
{
    /// <summary>
    /// 滚动条事件
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="value"></param>
    public delegate void ScrollBarEvent(GameObject obj, float value);
}
