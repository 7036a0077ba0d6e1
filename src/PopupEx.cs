using System.Collections;
using FenreLin.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short tips over the game: a line of text on the TipText plane (canvas TipsLayer) that hides
/// itself after a few seconds. Every tip is logged too.
/// </summary>
public static class PopupEx
{
    private const string tipsLayer = "TipsLayer";
    private const float showSeconds = 2f;
    private static int shownCount;

    /// <summary>
    /// A tip raised by owner; the string type colours the text (positive green, warning orange,
    /// error red).
    /// </summary>
    public static void ShowTips(this object owner, string text, StringType type = StringType.normal)
    {
        string color = GetColor(type);
        if (color != null)
        {
            text = "<color=" + color + ">" + text + "</color>";
        }
        Show(owner, text, PopupTxtColor.white, PopupBgColor.black);
    }

    public static void ShowTips(string text, StringType type)
    {
        ShowTips(null, text, type);
    }

    public static void ShowTips(string text, PopupTxtColor txtColor, PopupBgColor bgColor)
    {
        Show(null, text, txtColor, bgColor);
    }

    private static void Show(object owner, string text, PopupTxtColor txtColor, PopupBgColor bgColor)
    {
        Debug.Log("[PopupEx.ShowTips] " + (owner == null ? "" : owner.GetType().Name + ": ") + text);
        GameObject plane = UIManager.Instance.LoadPlane(PanelEnum.TipText, tipsLayer, true);
        if (plane == null)
        {
            return;
        }
        plane.transform.SetAsLastSibling();

        GameObject txt = UIManager.Instance.GetGameObject(PanelEnum.TipText, "Txt_Tip");
        txt.SetText(text);
        Text label = txt == null ? null : txt.GetComponent<Text>();
        if (label != null)
        {
            label.color = ToColor(txtColor);
        }
        GameObject bg = UIManager.Instance.GetGameObject(PanelEnum.TipText, "Img_Bg");
        Image image = bg == null ? null : bg.GetComponent<Image>();
        if (image != null)
        {
            image.color = ToColor(bgColor);
        }

        // Only the latest tip's timer hides the plane, so a new tip gets its full time.
        int tip = ++shownCount;
        UIManager.Instance.StartCoroutine(HideLater(tip));
    }

    private static IEnumerator HideLater(int tip)
    {
        yield return new WaitForSeconds(showSeconds);
        if (tip == shownCount)
        {
            UIManager.Instance.SetActivePanel(PanelEnum.TipText.ToString(), false);
        }
    }

    private static string GetColor(StringType type)
    {
        switch (type)
        {
            case StringType.positive:
                return "#00ff00ff";
            case StringType.warning:
                return "#ffa500ff";
            case StringType.error:
                return "#ff0000ff";
            default:
                return null;
        }
    }

    private static Color ToColor(PopupTxtColor color)
    {
        switch (color)
        {
            case PopupTxtColor.white:
            default:
                return Color.white;
        }
    }

    private static Color ToColor(PopupBgColor color)
    {
        switch (color)
        {
            case PopupBgColor.black:
            default:
                return Color.black;
        }
    }
}
