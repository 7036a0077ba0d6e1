namespace FenreLin.Language
{
    /// <summary>
    /// Language lookups for code: without a panel, the caller's class name is the panel.
    /// </summary>
    public static class LanguangeEx
    {
        public static string Lang(this object caller, string key)
        {
            return LanguageManager.Instance.GetLanguageValue(caller.GetType().Name, key);
        }

        public static string Lang(this object caller, PanelEnum panel, string key)
        {
            if (panel == PanelEnum.None)
            {
                return Lang(caller, key);
            }
            return LanguageManager.Instance.GetLanguageValue(panel, key);
        }
    }
}
