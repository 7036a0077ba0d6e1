/*
 * Localizes a Text or an Image on this GameObject to the current app language. In Text mode, Start
 * looks up a string by panelType and Key, swaps in a per-language font, then listens for language
 * changes and repeats both steps; OnDestroy removes that listener. In Image mode, Start runs only
 * once, either toggling per-language child objects or assigning a per-language sprite and size. A
 * literal string passed to SetText before Start finishes is buffered and replayed in place of the
 * key lookup. If both feature flags are off, the component removes itself at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using FenreLin;
using FenreLin.Event;
using CString;
using FenreLin.Language;

public class UICommonTool : MonoBehaviour
{
    /// <summary>
    /// Selects the branch taken in Awake, Start and OnModifyLanguage; only Text mode subscribes to
    /// language changes, so images never update after Start.
    /// </summary>
    public UICommonType commonType = UICommonType.Text;

    [Header("Text")]
    public Text text = null;
    public TextFontType _tFontEn = TextFontType._EnDefaultFont;
    public TextFontType _tFontCh = TextFontType._ChDefaultFont;
    public bool isChangeFont = true;   // 是否切換字體 
    public bool autoReplaceText = true;     // 是否自動用Excel文字表的字串替換

    /// <summary>
    /// Resources folder prefix joined with the font name from the LanguageFont table.
    /// </summary>
    private string fontPath = "BuiltIn/Font/";

    public ImageType imageType = ImageType.Sprite;
    public Image image = null;
    public Sprite EnSprite = null;       // 英文圖輯
    public Sprite ChSprite = null;       // 中文圖輯
    public GameObject EnImage = null;
    public GameObject ChImage = null;
    public string EnPath;
    public string ChPath;
    /// <summary>
    /// Size applied to the RectTransform together with the English sprite; a zero or negative
    /// component makes SetImageSprite skip both sprite and size.
    /// </summary>
    public Vector2 EnVe2 = new Vector2(100f, 100f);
    public Vector2 ChVe2 = new Vector2(100f, 100f);

    
    public string Key;
    public PanelEnum panelType;

    private FenreLin.AppLanguage currLan { get; set; }
    /// <summary>
    /// Set at the end of Start; until then, literal SetText calls are buffered in initString and
    /// args.
    /// </summary>
    private bool isInit = false;    // 是否初始化

    private object[] args;

    /// <summary>
    /// Buffered literal string; it is cleared once it has been replayed.
    /// </summary>
    private string initString = "";

    /// <summary>
    /// Captured from the Text in Awake and Start and passed to LangConfigEx.
    /// </summary>
    public int defFontSize = 0;     // 原始字體大小

    private void OnDestroy()
    {
        args = null;
        text = null;
        image = null;
        EnImage = ChImage = null;
        EnSprite = ChSprite = null;

        // Only Text mode registered a listener, so only it unregisters, and only while a
        // LanguageManager instance exists.
        if (commonType == UICommonType.Text)
        {
            if (LanguageManager.hasInstance)
            {
                LanguageManager.Instance.RemoveAllEventListener(this);
            }
        }
    }

    private void Awake()
    {
        if (commonType == UICommonType.Text)
        {
            GetUITextType();
            // Text mode requires a Text reference or a Text component here, since fontSize is read
            // directly.
            defFontSize = text.fontSize;
        }
    }

    private void Start()
    {
        if (!isChangeFont && !autoReplaceText)
        {
            Destroy(this);
            return;
        }

        // Read once here; image handling never refreshes it.
        currLan = VersionManager.Instance.appLanguage;

        switch (commonType)
        {
            case UICommonType.Text:
                GetUITextType();
                defFontSize = text.fontSize;

                UpdateText();

                // Subscribed after the first UpdateText, so later changes re-run the same lookup
                // and font choice.
                LanguageManager.Instance.AddEventListener(CommonEventType.LANGUANGE_CHANGE, this, OnModifyLanguage);
                break;
            case UICommonType.Image:
                GetUIImageType();
                SetImage();
                break;
        }

        // Flagged only after the first apply, so literal text set earlier is not lost to the key
        // lookup.
        isInit = true;
    }

    private void OnModifyLanguage(EventMessage info)
    {
        if (commonType == UICommonType.Text)
        {
            currLan = VersionManager.Instance.appLanguage;

            GetUITextType();
            UpdateText();
        }
    }

    private void UpdateText()
    {
        SetText();
        SetTextFont();
    }

    public void GetUITextType()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
    }

    /// <summary>
    /// 從 LanguageConfig 抓字串
    /// </summary>
    private void SetText(bool _isAuto = false, params object[] _args)
    {
        if (autoReplaceText || _isAuto)
        {
            // Replays the buffered literal with the stored args field rather than _args, forcing
            // formatting; e.g. SetText("HP {0}", 5) before Start yields "HP 5" and skips the Key
            // lookup and LangConfigEx.
            if (initString.Length > 0)
            {
                string _value = initString;
                initString = "";
                SetText(_value, true, args);
            }
            else
            {
                string _value = GetLanguageString(panelType, Key);
                SetText(_value, _isAuto, _args);

                // 設定LangConfigEx
                if (_value.Length > 0)
                {
                    LangConfigEx.SetLangConfig(text, panelType, Key, defFontSize);
                }
            }
        }
    }
    private void SetText(string _value, bool _isAuto, params object[] _args)
    {
        // A null Text or empty value leaves the current text untouched.
        if (text != null && !string.IsNullOrEmpty(_value))
        {
            // Formats only with auto mode and non-empty args, so literal braces pass through
            // unchanged otherwise.
            if (_isAuto && _args != null && _args.Length > 0)
            {
                text.text = string.Format(_value, _args);
            }
            else
            {
                text.text = _value;
            }
        }
    }

    /// <summary>
    /// 設置字體
    /// </summary>
    private void SetTextFont()
    {
        if (isChangeFont)
        {
            if (text != null)
            {
                // Languages other than en and cn keep the current font.
                switch (currLan)
                {
                    case AppLanguage.en:
                        SetFont(_tFontEn);
                        break;
                    case AppLanguage.cn:
                        SetFont(_tFontCh);
                        break;
                }
            }
        }
    }

    private void SetFont(TextFontType _fontType)
    {
        // The enum name minus its first character is the lookup key, e.g. _EnDefaultFont becomes
        // "EnDefaultFont".
        string _fontName = GetLanguageString(PanelEnum.LanguageFont, _fontType.ToString().Substring(1));
        if (!string.IsNullOrEmpty(_fontName))
        {
            Font font = Resources.Load<Font>(fontPath + _fontName);
            // A failed load keeps the existing font.
            if (font != null)
            {
                text.font = font;
            }
        }
    }

    /// <summary>
    /// 從上個路指定取得字串
    /// </summary>
    /// <param name="_panel">檔案定義</param>
    /// <param name="_key">查表Key值</param>
    /// <param name="_args">要帶入字串內的資料</param>
    public void SetText(PanelEnum _panel, string _key, params object[] _args)
    {
        if (commonType == UICommonType.Text)
        {
            // Stored so language-change events redo the lookup with this panel and key when
            // autoReplaceText is on.
            panelType = _panel;
            Key = _key;

            GetUITextType();
            // Passing true runs the lookup even when autoReplaceText is off, and formats with
            // _args.
            SetText(true, _args);
        }
    }

    /// <summary>
    /// 直接傳入字串
    /// </summary>
    public void SetText(string _value, params object[] _args)
    {
        if (commonType == UICommonType.Text)
        {
            if (string.IsNullOrEmpty(_value))
            {
                // Logged instead of thrown; the text stays as it was.
                Debug.Log("<color=#FF0000>" + "SetText => _value is null" + "</color>");
            }
            else
            {
                GetUITextType();
                SetText(_value, true, _args);

                // Before Start, this is kept because Start's UpdateText would otherwise replace it
                // with the key lookup.
                if (!isInit)
                {
                    initString = _value;
                    args = _args;
                }
            }
        }
    }

    public void GetUIImageType()
    {
        // GameObject mode uses EnImage and ChImage and needs no Image.
        if (imageType == ImageType.Sprite || imageType == ImageType.PathStr)
        {
            if (image == null)
            {
                image = GetComponent<Image>();
            }
        }
    }

    private void SetImage()
    {
        switch (imageType)
        {
            case ImageType.GameObject:
                if (EnImage != null)
                {
                    // Each object is active only for its own language; any other language hides
                    // both.
                    EnImage.SetActive(currLan == AppLanguage.en);
                }
                if (ChImage != null)
                {
                    ChImage.SetActive(currLan == AppLanguage.cn);
                }
                break;
            case ImageType.Sprite:
                UpdateImage();
                break;
            case ImageType.PathStr:
                if (image != null)
                {
                    // Sprites are fetched by path, then shown through the same path as Sprite
                    // mode.
                    EnSprite = UIManager.Instance.GetIcon(EnPath);
                    ChSprite = UIManager.Instance.GetIcon(ChPath);

                    UpdateImage();
                }
                break;
        }
    }

    private void UpdateImage()
    {
        if (image != null)
        {
            switch (currLan)
            {
                case AppLanguage.en:
                    SetImageSprite(EnSprite, EnVe2);
                    break;
                case AppLanguage.cn:
                    SetImageSprite(ChSprite, ChVe2);
                    break;
            }
        }
    }

    private void SetImageSprite(Sprite _sprite, Vector2 _ve2)
    {
        // Requires a sprite and a positive size, or nothing changes.
        if (_sprite != null && _ve2.x > 0f && _ve2.y > 0f)
        {
            image.sprite = _sprite;
            image.GetComponent<RectTransform>().sizeDelta = _ve2;
        }
    }

    private string GetLanguageString(PanelEnum _panelType, string _key)
    {
        if (!string.IsNullOrEmpty(_key))
        {
            // An empty key or an empty lookup both return "", which callers treat as leaving the
            // text alone.
            string value = LanguangeEx.Lang(this, _panelType, _key);
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return "";
    }
}
