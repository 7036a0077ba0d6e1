using UnityEngine;
using UnityEngine.UI;

namespace FenreLin.UI
{
    /// <summary>
    /// Wires a UI object's mouse events to a ButtonEvent, which receives the object.
    /// </summary>
    public static class ZenretecButtonEx
    {
        /// <summary>Calls the function with the object when the user clicks it (the object gets a Button if it has none).</summary>
        public static void AddMouseEvent(this GameObject go, object listener, UIEventType type, ButtonEvent function)
        {
            if (go == null)
            {
                Debug.LogWarning("[ZenretecButtonEx.AddMouseEvent] no object for " + listener);
                return;
            }
            Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
            if (type == UIEventType.mouseClick)
            {
                button.onClick.AddListener(() => function(go));
            }
        }
    }
}
