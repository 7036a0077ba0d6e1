using UnityEngine.UI;

namespace FenreLin.Language
{
    /// <summary>
    /// Applies the language table's styling of a key (font scale, colours) to a Text.
    /// </summary>
    public static class LangConfigEx
    {
        public static void SetLangConfig(Text text, PanelEnum panel, string key, int defFontSize)
        {
            LanguageManager.Instance.SetLangConfig(text, panel, key, defFontSize);
        }
    }
}
