using UnityEngine;
using UnityEngine.UI;

namespace FenreLin.UI
{
    /// <summary>
    /// Wires a UI object's mouse events to a ButtonEvent, which receives the object.
    /// </summary>
    public static class ZenretecButtonEx
    {
        /// <summary>Calls the function with the object on its UI event of that type (a click gives the object a Button if it has none).</summary>
        public static void AddMouseEvent(this GameObject go, object listener, UIEventType type, ButtonEvent function)
        {
            if (go == null)
            {
                Debug.LogWarning("[ZenretecButtonEx.AddMouseEvent] no object for " + listener);
                return;
            }
            UIManagerLuaEx.BindMouseEvent(go, type, function);
        }
    }
}
