using UnityEngine.UI;

namespace FenreLin.UI
{
    /// <summary>
    /// Sets a UI component's value when there is a component.
    /// </summary>
    public static class SystemUIEx
    {
        public static void Set(Text text, string value)
        {
            if (text != null)
            {
                text.text = value;
            }
        }

        public static void Set(Toggle toggle, bool isOn)
        {
            if (toggle != null)
            {
                toggle.isOn = isOn;
            }
        }
    }
}
