using UnityEngine;
using UnityEngine.UI;

namespace FenreLin.UI
{
    /// <summary>
    /// Shortcuts that set a UI component's value on a GameObject.
    /// </summary>
    public static class UIEx
    {
        public static void SetIsOn(this GameObject go, bool isOn)
        {
            Toggle toggle = go == null ? null : go.GetComponent<Toggle>();
            if (toggle != null)
            {
                toggle.isOn = isOn;
            }
        }

        /// <summary>Whether the object's button (or other Selectable) takes clicks.</summary>
        public static void Interactable(this GameObject go, bool interactable)
        {
            Selectable selectable = go == null ? null : go.GetComponent<Selectable>();
            if (selectable != null)
            {
                selectable.interactable = interactable;
            }
        }

        public static void SetText(this GameObject go, string text)
        {
            Text txt = go == null ? null : go.GetComponent<Text>();
            if (txt != null)
            {
                txt.text = text;
            }
        }
    }
}
